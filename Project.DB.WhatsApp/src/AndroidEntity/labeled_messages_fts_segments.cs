/*
 * Holds one block row: a numeric blockid and its block bytes, with the array reference stored as
 * given.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    public class labeled_messages_fts_segments
    {
        long _blockid ;
        byte[] _block;

        public long blockid { get => _blockid ; set => _blockid  = value; }
        public byte[] block { get => _block; set => _block = value; }
    }
}
