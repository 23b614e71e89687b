/*
 * Holds six values for one record: two required longs, three nullable longs and a byte array, each
 * exposed through a property that reads and writes its own field.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// Level
    /// </summary>
    public class message_ftsv2_segdir
    {
        public message_ftsv2_segdir()
        {
        }

        /// <summary>
        /// level and idx are non-nullable, so an unset instance reports 0 for both rather than
        /// null.
        /// </summary>
        private long _level;
        /// <summary>
        /// Level
        /// </summary>
        public long level
        {
            get { return _level; }
            set { _level = value; }
        }

        private long _idx;
        /// <summary>
        /// Idx
        /// </summary>
        public long idx
        {
            get { return _idx; }
            set { _idx = value; }
        }

        /// <summary>
        /// Nullable, so a missing value stays distinct from 0; nothing checks start_block against
        /// leaves_end_block or end_block.
        /// </summary>
        private long? _start_block;
        /// <summary>
        /// Start_Block
        /// </summary>
        public long? start_block
        {
            get { return _start_block; }
            set { _start_block = value; }
        }

        private long? _leaves_end_block;
        /// <summary>
        /// Leaves_End_Block
        /// </summary>
        public long? leaves_end_block
        {
            get { return _leaves_end_block; }
            set { _leaves_end_block = value; }
        }

        private long? _end_block;
        /// <summary>
        /// End_Block
        /// </summary>
        public long? end_block
        {
            get { return _end_block; }
            set { _end_block = value; }
        }

        /// <summary>
        /// Stored by reference; the getter returns the same array, not a copy.
        /// </summary>
        private byte[] _root;
        /// <summary>
        /// Root
        /// </summary>
        public byte[] root
        {
            get { return _root; }
            set { _root = value; }
        }

    }
}
