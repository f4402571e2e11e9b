namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Named events.
	/// </summary>
	public static class EventManager
	{
		public static void TriggerEvent(string eventName)
		{
			throw new System.NotImplementedException("2D physics stand-in and the runner engine's helpers");
		}
	}
}
