/*
 * Builds an id from the current tick count followed by a random number seeded from a new Guid, and
 * cuts the result to 32 characters.
 */
using System;

namespace Core.BasicHttpLib.util
{
    public class GenerateUiqueId
    {
        public static string GenerateId()
        {
            Random random = new Random(BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0));
            string id = DateTime.Now.Ticks.ToString() + random.Next().ToString();
            if (id.Length > 32)
                return id.Substring(0, 32);
            return id;
        }
    }
}
