namespace Service.WhatsAppGoogleBackupDecrypt
{
    public interface IWhatsAppGoogleBackupDecrypt
    {
        /// <summary>
        /// Writes the plain database of a crypt12/crypt14 backup to outputPath; false when it
        /// cannot be read with the key file.
        /// </summary>
        bool Decrypt(string keyPath, string cryptPath, string outputPath);
    }
}
