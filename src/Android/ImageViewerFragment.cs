/*
 * Shows the provider's pictures in a pager under a Save button. OnViewCreated gives the pager an
 * adapter built from the provider. With no save action, it hides Save and returns. Otherwise, on
 * each click, it copies the pager's current page into the provider's CurrentImageIndex and then
 * runs the action, so the action reads the page the user is on.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Widget;
using SolmeTix.ImageViewer.Core;

namespace SolmeTix.ImageViewer.Android
{
    public class ImageViewerFragment : Fragment
    {
        readonly ISourceProvider _sourceProvider;
        readonly Action? _saveImage;

        // The system restores the fragment without the provider, so it shows no view.
        public ImageViewerFragment() { }

        public ImageViewerFragment(ISourceProvider sourceProvider, Action? saveImage) : base(Resource.Layout.ImageViewerFragment)
        {
            _sourceProvider = sourceProvider;
            _saveImage = saveImage;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var pager = view.FindViewById<ViewPager2>(Resource.Id.ImageViewerFragment_Pager);
            pager.Adapter = new ImageFragmentStateAdapter(_sourceProvider, this);

            var save = view.FindViewById<Button>(Resource.Id.ImageViewerFragment_Save);
            if (_saveImage == null)
            {
                save.Visibility = ViewStates.Gone;
                return;
            }
            save.Click += (sender, e) =>
            {
                _sourceProvider.CurrentImageIndex = pager.CurrentItem;
                _saveImage();
            };
        }
    }
}
