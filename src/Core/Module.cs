namespace SolmeTix.ImageViewer.Core
{
    /// <summary>
    /// Registers a library's services into the calling app's composition.
    /// </summary>
    public abstract class Module
    {
        public abstract void RegisterServices(ICompositionBatch batch);
    }
}
