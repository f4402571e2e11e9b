/*
 * Holds one stage's serializable settings: two scores, sprites, wave and ground object arrays and
 * a background colour.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageDataClass {
        public ulong RunScore;
        public ulong BossScore;

        public Sprite BackSprite;
        public Sprite DecoSprite;
        public Sprite[] Ground_Sprite;
        public GameObject[] WaveObj;
        public GameObject[] GroundBase;
        public Color BackColor;
        /// <summary>
        /// Still serialized, but hidden from the Inspector.
        /// </summary>
        [HideInInspector]
        public List<GameObject> GroundObj;
}
