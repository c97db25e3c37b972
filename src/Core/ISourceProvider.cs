namespace SolmeTix.ImageViewer.Core
{
    /// <summary>
    /// The pictures that the viewer shows, and the page that it opens over.
    /// </summary>
    public interface ISourceProvider
    {
        object GetPageView();

        int GetImagesCount();

        byte[] GetImageData(int index);

        /// <summary>
        /// The picture that the save action is for; the viewer sets it before saving.
        /// </summary>
        int CurrentImageIndex { get; set; }
    }
}
