/*
 * Divides by 1024 while the value exceeds 1024, stopping at PB, and prints three significant
 * digits. For example, 1536 gives 1.5 KB and 3000000 gives 2.86 MB.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    public class ByteSizeConverter
    {
        public string Convert(double sizeInBytes)
        {
            string[] sizeOptions = { "bytes", "KB", "MB", "GB", "TB", "PB" };
            int optionIndex;

            for (optionIndex = 0; sizeInBytes > 1024 && optionIndex < sizeOptions.Length - 1; sizeInBytes /= 1024, ++optionIndex)
            {
            }

            return string.Format("{0:G3} {1}", sizeInBytes, sizeOptions[optionIndex]);
        }
    }
}
