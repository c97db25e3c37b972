/*
 * Registers a factory that creates the Android ImageViewer whenever an IImageViewer is requested.
 */
using SolmeTix.ImageViewer.Core;

namespace SolmeTix.ImageViewer.Android
{
	public class ImageViewerModule : Module
	{
		public override void RegisterServices(ICompositionBatch batch)
		{
            batch.Register<IImageViewer>(() => new SolmeTix.ImageViewer.Android.ImageViewer());
        }
	}
}
