/*
 * Holds the version string as a compile-time constant.
 */
namespace SolmeTix.ImageViewer.Core.Platform.Android
{
    public static class ProjectMetadata
    {
        public const string Version = "1.1.0";
    }
}
