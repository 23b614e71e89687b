/*
 * Totals of one recovery run and the reason it ended; a new result starts as Finish with zero
 * counts and lengths.
 */
namespace PartitionScan.Model.Recover
{
    public class RecoverResult
    {
        public RecoverResultType resultType;

        public int totalCount;

        public int successCount;

        public double totalLength;

        public double recoveredLength;

        public RecoverResult()
        {
            resultType = RecoverResultType.Finish;
        }
    }

    public enum RecoverResultType
    {
        Finish,
        DiskLost,
        Skip,
        SpaceNotEnough
    }
}
