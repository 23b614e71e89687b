/*
 * Row shape for a two-column table of non-nullable integers, with no Z_PK column.
 */
namespace calriVio.DB.Line.Entity
{
    public class Z_4INVITEE
    {
        public Z_4INVITEE()
        {
        }

        public int Z_4INVITEDGROUPS { get; set; }
        public int Z_12INVITEE { get; set; }
    }
}
