/*
 * Holds one integer flag behind a lock. The lock object is static, so the reads and writes of
 * every AtomControl instance queue on the same object, and each get or set alone is locked.
 */
namespace Core.Tracing.Model { 
    /// <summary>
    /// 系统锁
    /// </summary>
    internal class AtomControl
    {
        private static readonly object lockControl = new object();
        private int _control;

        #region  Properties
        public int Control
        {
            get
            {
                lock (lockControl)
                {
                    return _control;
                }
            }
            set
            {
                lock (lockControl)
                {
                    _control = value;
                }
            }
        }
        #endregion
    }
}
