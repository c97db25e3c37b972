/*
 * Opens the viewer by adding an ImageViewerFragment over the activity's content view in a single
 * fragment transaction. The provider's page view must be an AppCompatActivity, and its support
 * fragment manager is kept in a field.
 */
using System;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using SolmeTix.ImageViewer.Core;

namespace SolmeTix.ImageViewer.Android
{
    public class ImageViewer : SolmeTix.ImageViewer.Core.IImageViewer
	{
		FragmentManager? fManager;

		public void OpenViewer(ISourceProvider provider, Action? saveImage = null)
		{
            if (!(provider.GetPageView() is AppCompatActivity cAct))
                throw new Exception($"GetPageView() method must return AppCompatActivity that should show ImageViewer");

            fManager = cAct.SupportFragmentManager;
            ImageViewerFragment fragment = new ImageViewerFragment(provider, saveImage);
            // Putting the fragment on the back stack lets Back remove the viewer. Committing with
            // state loss allowed avoids an exception if the activity's state has already been
            // saved.
            var trans = fManager.BeginTransaction()
                .Add(global::Android.Resource.Id.Content, fragment, "ImageViewer")
                .AddToBackStack(null)
                .SetCustomAnimations(0, 0, 0, 0);
            trans.CommitAllowingStateLoss();
        }
    }
}
