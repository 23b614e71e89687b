/*
 * Mirrors labeled_messages_fts_segdir field for field: required level and idx, nullable
 * start_block, leaves_end_block and end_block, and a root byte array.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class messages_fts_segdir
    {
        long _level;
        long _idx;
        long? _start_block;
        long? _leaves_end_block;
        long? _end_block;
        /// <summary>
        /// root keeps the array reference passed in, so edits made to that array after assignment
        /// show through this object.
        /// </summary>
        byte[] _root;

        public long level { get => _level; set => _level = value; }
        public long idx { get => _idx; set => _idx = value; }
        public long? start_block { get => _start_block; set => _start_block = value; }
        public long? leaves_end_block { get => _leaves_end_block; set => _leaves_end_block = value; }
        public long? end_block { get => _end_block; set => _end_block = value; }
        public byte[] root { get => _root; set => _root = value; }
    }

}
