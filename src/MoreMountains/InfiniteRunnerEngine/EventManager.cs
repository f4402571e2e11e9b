namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Named events.
	/// </summary>
	public static class EventManager
	{
		public static void TriggerEvent(string eventName)
		{
			// Nothing in the project listens to a named event, so there is no one to call.
		}
	}
}
