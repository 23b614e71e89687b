/*
 * Computes how a total size splits into fixed-size blocks: the number of blocks and the size of
 * the final block.
 */
namespace Core.Google.Data.DriveApi.model
{
    public class CalculateBlockNumbers
    {
        // 计算分块数
        public static int GetBlockNumber(long totalSize, int blockSize)
        {
            var result = (int) (totalSize / blockSize);

            // A remainder adds one partial block, so total 10 with block 4 gives 3 blocks with a
            // last chunk of 2.
            if (totalSize % blockSize > 0) result++;

            return result;
        }

        // 计算最后一次分块的块大小
        public static int GetLastChunkSize(long totalSize, int blockSize)
        {
            var result = (int) (totalSize % blockSize);

            if (result == 0) return blockSize;

            return result;
        }
    }
}
