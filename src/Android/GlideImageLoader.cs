/*
 * Feeds the image viewer from a source provider. DisplayImage makes a Glide target for an index
 * and its ImageView, remembers it, and loads the provider's full image bytes, or the thumbnail
 * bytes when there is no full data. ReloadImage repeats that fetch into the remembered target, so
 * the same view can be refreshed later. An image-change listener writes the selected index back to
 * the provider's CurrentImageIndex. A generic wrapper lets a managed value travel as a Java
 * object.
 */
using Android.App;
using Android.Widget;
using Com.Liyi.Viewer.Data;
using Com.Liyi.Viewer.Factory;
using SolmeTix.ImageViewer.Core;
using Java.Lang;
using System.Collections.Generic;
using Bumptech.Glide;
using System;
using Android.Graphics.Drawables;
using Com.Liyi.Viewer.Listener;

namespace SolmeTix.ImageViewer.Android
{
    public class JavaObjectWrapper<T> : Java.Lang.Object
    {
        public T Obj { get; set; }
    }

    public class GlideImageLoader : Java.Lang.Object, IImageLoader
    {
        /// <summary>
        /// One target per index; displaying an index again replaces its entry, so a reload reaches
        /// only the newest ImageView.
        /// </summary>
        private readonly Dictionary<int, BindableSimpleTarget> _targets = new Dictionary<int, BindableSimpleTarget>();

        private List<ViewData> _viewDatas;
        private ISourceProvider _sourceProvider;
        private Activity _activity;
        private int _maxImageSize;

        public GlideImageLoader(Activity activity, List<ViewData> viewDatas, ISourceProvider sourceProvider, int maxImageSize)
        {
            _activity = activity;
            _viewDatas = viewDatas;
            _sourceProvider = sourceProvider;
            _maxImageSize = maxImageSize;
        }

        public void DisplayImage(int index, Java.Lang.Object src, ImageView imageView)
        {
            var simpleTarget = new BindableSimpleTarget(_activity, imageView, _viewDatas, index, _maxImageSize);
            _targets[index] = simpleTarget;

            // The thumbnail is used only when GetImageData returns null.
            byte[] bytes = _sourceProvider.GetImageData(index) ?? _sourceProvider.GetImageThubnailData(index);
            simpleTarget.LoadBytes(bytes);
        }

        public void ReloadImage(int index)
        {
            // Does nothing for an index that was never displayed.
            if(_targets.TryGetValue(index, out var target))
            {
                byte[] bytes = _sourceProvider.GetImageData(index) ?? _sourceProvider.GetImageThubnailData(index);
                target.LoadBytes(bytes);
            }
        }
    }

    public class OnImageChangedListener : Java.Lang.Object, IOnImageChangedListener
    {
        private readonly ISourceProvider _sourceProvider;

        public OnImageChangedListener(ISourceProvider sourceProvider)
        {
            _sourceProvider = sourceProvider;
        }

        public void OnImageSelected(int p0, ImageView p1)
        {
            _sourceProvider.CurrentImageIndex = p0;
        }
    }

}
