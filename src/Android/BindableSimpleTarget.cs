/*
 * Loads image bytes through Glide into one ImageView and mirrors each load stage there: the
 * placeholder on start, the error drawable on failure, the loaded drawable on success. A loaded
 * image whose width or height exceeds a nonzero maximum is first scaled down with its aspect ratio
 * kept. The size actually shown is then written into the shared ViewData list at this target's
 * position. LoadBytes starts a load with this object as its own target.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request.Target;
using Com.Liyi.Viewer.Data;
using Java.Lang;

namespace SolmeTix.ImageViewer.Android
{
    public class BindableSimpleTarget : SimpleTarget
    {
        private ImageView _view;
        /// <summary>
        /// Shared with the loader that creates the target; only the entry at _position is written.
        /// </summary>
        private System.Collections.Generic.List<ViewData> _viewDatas;
        private int _position;
        private Activity _activity;
        /// <summary>
        /// Zero turns resizing off.
        /// </summary>
        private int _maxImageSize;

        public BindableSimpleTarget(Activity activity, ImageView view, System.Collections.Generic.List<ViewData> viewDatas, int position, int maxImageSize)
        {
            _view = view;
            _activity = activity;
            _viewDatas = viewDatas;
            _position = position;
            _maxImageSize = maxImageSize;
        }

        public override void OnLoadStarted(Drawable placeholder)
        {
            base.OnLoadStarted(placeholder);
            _view.SetImageDrawable(placeholder);
        }

        public override void OnLoadFailed(Drawable errorDrawable)
        {
            base.OnLoadFailed(errorDrawable);
            _view.SetImageDrawable(errorDrawable);
        }

        public override void OnResourceReady(Java.Lang.Object resource, Bumptech.Glide.Request.Transition.ITransition transition)
        {
            var image = resource as Drawable;
            if (_maxImageSize != 0)
            {
                // Scales down only when one side is larger than the limit; smaller images are
                // shown unchanged.
                if (_maxImageSize < image.IntrinsicHeight || _maxImageSize < image.IntrinsicWidth)
                {
                    image = Resize(image, _maxImageSize);
                }
            }

            _view.SetImageDrawable(image);

            // Runs after any resize, so the stored size matches the drawable actually shown.
            _viewDatas[_position].ImageWidth = image.IntrinsicWidth;
            _viewDatas[_position].ImageHeight = image.IntrinsicHeight;
        }

        public void LoadBytes(byte[] data)
        {
            Glide.With(_activity).Load(data).Into(this);
        }

        /// <summary>
        /// Expects a BitmapDrawable. Scales the longer side to size and the other by the aspect
        /// ratio, e.g. 4000x3000 at size 2000 gives ratio 1.333 and 2000x1500. Square images take
        /// the else branch and become size x size.
        /// </summary>
        private Drawable Resize(Drawable image, int size)
        {
            var bitmap = (image as BitmapDrawable).Bitmap;
            var width = bitmap.Width;
            var height = bitmap.Height;

            float ratio = (float)width / height;

            int newWidth, newHeight;
            if (width > height)
            {
                newWidth = size;
                // The int cast truncates any fraction.
                newHeight = (int)(size / ratio);
            }
            else
            {
                newHeight = size;
                newWidth = (int)(size * ratio);
            }

            // The false flag scales without filtering.
            var scaled = Bitmap.CreateScaledBitmap(bitmap, newWidth, newHeight, false);

            return new BitmapDrawable(_activity.Resources, scaled);
        }
    }
}
