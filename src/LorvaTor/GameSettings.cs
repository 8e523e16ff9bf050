/*
 * Holds the game's configuration as one global asset kept under Resources/GameSettings. The
 * defaults cover the about screen's website entry, its store entries, and the ads settings.
 */
using System;
using System.Collections.Generic;
using Sirenix.Utilities;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// The game's settings asset, in its plainest form: the values below with blank sprites.
    /// </summary>
    [GlobalConfig("Resources/GameSettings", UseAsset = true)]
    public class GameSettings : GlobalConfig<GameSettings>
    {
        public AboutSettings About = new AboutSettings();
        public AdsMediationSettings AdsMediation = new AdsMediationSettings();

        [Serializable]
        public class AboutSettings
        {
            public Sprite WebsiteSprite = new Sprite { name = "Website" };
            public string WebsiteLink = "http://www.studio-site.example";
            /// <summary>
            /// Each entry pairs a sprite with an Android store id; four are listed by default.
            /// </summary>
            public List<StoreEntry> PelteNixList = new List<StoreEntry>
            {
                new StoreEntry { AndroidStoreId = "com.studio.game1" },
                new StoreEntry { AndroidStoreId = "com.studio.game2" },
                new StoreEntry { AndroidStoreId = "com.studio.game3" },
                new StoreEntry { AndroidStoreId = "com.studio.game4" }
            };
        }

        [Serializable]
        public class StoreEntry
        {
            public Sprite Sprite = new Sprite { name = "Store" };
            public string AndroidStoreId;
        }

        [Serializable]
        public class AdsMediationSettings
        {
            /// <summary>
            /// One by default. GameManagerBase counts the continues taken in a run in
            /// CurrContinuesAmount and resets it to 0 when a game starts.
            /// </summary>
            public int MaxContinueAmount = 1;
        }
    }
}
