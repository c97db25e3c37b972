/*
 * Supplies a ViewPager2 with one page per image from an ISourceProvider. The adapter reports the
 * provider's image count, and for each position it fetches that image's bytes, decodes them into a
 * drawable and passes it to a new ImageFragment. The fragment shows the drawable in its image view
 * once its view has been created.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;
using SolmeTix.ImageViewer.Core;

namespace SolmeTix.ImageViewer.Android
{
	public class ImageFragmentStateAdapter : FragmentStateAdapter
    {
		readonly ISourceProvider _sourceProvider;
        readonly Fragment _parent;

        public ImageFragmentStateAdapter(ISourceProvider sourceProvider, Fragment fragment) : base(fragment)
        {
            _sourceProvider = sourceProvider;
            _parent = fragment;
        }

        /// <summary>
        /// The count is read from the provider each time the pager asks, so it must match the
        /// positions the provider can serve.
        /// </summary>
        public override int ItemCount => _sourceProvider.GetImagesCount();

        public override Fragment CreateFragment(int position)
        {
            byte[] imageData = _sourceProvider.GetImageData(position);

            // The bytes are decoded in full on the calling thread; if there are none or decoding
            // fails, the drawable is built with a null bitmap.
            var img = new BitmapDrawable(_parent.Resources, imageData == null ? null : BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length));
            return new ImageFragment(Resource.Layout.ImageItemFragment, img);
        }
    }

    public class ImageFragment : Fragment
    {
        readonly Drawable _drawable;

        /// <summary>
        /// A fragment made this way has no drawable, so its image view is left empty.
        /// </summary>
        public ImageFragment() : base(Resource.Layout.ImageItemFragment) { }

        public ImageFragment(int contentLayoutId, BitmapDrawable drawable) : base(contentLayoutId)
        {
            _drawable = drawable;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The layout must contain this image view id, because the drawable can only be set
            // once the view exists.
            var imageView = view.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.ImageItemFragment_Image);
            imageView.SetImageDrawable(_drawable);
        }
    }
}
