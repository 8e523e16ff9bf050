using System;

namespace LorvaTor
{
    /// <summary>
    /// Waits for StorageData.GiftTime: while waiting it reports the progress and the time left,
    /// once due it tells that the gift is ready.
    /// </summary>
    public class GiftBase : LifeCycleAttacher, ICoreLoopEvents
    {
        public float HoursBetweenGifts = 4;

        protected float m_ProgressPercentage;
        protected string m_TimeRemainingText;
        private bool m_IsGiftReady;

        #region CoreLoop

        public virtual void OnCoreLoop_Awake()
        {
            m_IsGiftReady = false;
        }

        public virtual void OnCoreLoop_Update()
        {
            TimeSpan remaining = StorageManager.StorageData.GiftTime - DateTime.Now;
            if (remaining > TimeSpan.Zero)
            {
                m_IsGiftReady = false;
                m_ProgressPercentage = 1 - (float)(remaining.TotalHours / HoursBetweenGifts);
                m_TimeRemainingText = remaining.ToString(@"hh\:mm\:ss");
                WaitingForGift();
            }
            else if (!m_IsGiftReady)
            {
                m_IsGiftReady = true;
                m_ProgressPercentage = 1;
                m_TimeRemainingText = "";
                GiftReady();
            }
        }

        public virtual void OnCoreLoop_Start() { }
        public virtual void OnCoreLoop_End() { }
        public virtual void OnCoreLoop_FixedUpdate() { }

        #endregion

        protected virtual void WaitingForGift() { }
        protected virtual void GiftReady() { }

        /// <summary>
        /// Starts the next wait; the new time is saved.
        /// </summary>
        public virtual void ResetGiftTime()
        {
            StorageManager.StorageData.GiftTime = DateTime.Now.AddHours(HoursBetweenGifts);
        }
    }
}
