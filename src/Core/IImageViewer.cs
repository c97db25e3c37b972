/*
 * Opens a viewer on a provider's pictures, with an optional save action.
 */
using System;

namespace SolmeTix.ImageViewer.Core
{
    public interface IImageViewer
    {
        void OpenViewer(ISourceProvider provider, Action? saveImage = null);
    }
}
