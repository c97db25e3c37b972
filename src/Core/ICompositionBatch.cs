using System;

namespace SolmeTix.ImageViewer.Core
{
    /// <summary>
    /// The calling app's composition; the app hands it in.
    /// </summary>
    public interface ICompositionBatch
    {
        void Register<T>(Func<T> factory);
    }
}
