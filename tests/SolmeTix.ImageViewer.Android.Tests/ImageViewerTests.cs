/*
 * xUnit tests that open the viewer on the stub Android host and check what it shows. Each test
 * composes the viewer through ImageViewerModule and a dictionary-backed batch. It gives the viewer
 * a provider of two SkiaSharp-encoded PNGs, sized 3x2 and 5x7. It then reads views back from the
 * provider's activity by resource id.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ViewPager2.Widget;
using SkiaSharp;
using SolmeTix.ImageViewer.Core;
using Xunit;

namespace SolmeTix.ImageViewer.Android.Tests
{
    public class ImageViewerTests
    {
        class Batch : ICompositionBatch
        {
            readonly Dictionary<Type, Func<object>> _factories = new();

            /// <summary>
            /// Wraps the typed factory so one dictionary can hold every service type. A later
            /// registration of the same type replaces the earlier one, and resolving an
            /// unregistered type throws KeyNotFoundException.
            /// </summary>
            public void Register<T>(Func<T> factory) => _factories[typeof(T)] = () => factory();

            public T Resolve<T>() => (T)_factories[typeof(T)]();
        }

        class Provider : ISourceProvider
        {
            public object Page = new AppCompatActivity();
            public List<byte[]> Images = new() { Png(3, 2), Png(5, 7) };

            public int CurrentImageIndex { get; set; }
            public object GetPageView() => Page;
            public int GetImagesCount() => Images.Count;
            public byte[] GetImageData(int index) => Images[index];
        }

        static byte[] Png(int width, int height)
        {
            using var bitmap = new SKBitmap(width, height);
            return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
        }

        static IImageViewer Viewer()
        {
            var batch = new Batch();
            new ImageViewerModule().RegisterServices(batch);
            return batch.Resolve<IImageViewer>();
        }

        static T Find<T>(Provider provider, int id) where T : View => ((AppCompatActivity)provider.Page).FindViewById<T>(id);

        static Bitmap Shown(ViewPager2 pager) =>
            ((BitmapDrawable)pager.FindViewById<AppCompatImageView>(Resource.Id.ImageItemFragment_Image).Drawable).Bitmap;

        [Fact]
        public void OpensGalleryPagesAndSavesCurrentPicture()
        {
            var provider = new Provider();
            var saved = new List<int>();
            // The action records CurrentImageIndex when it runs, so after paging to item 1 and
            // clicking Save, saved holds exactly { 1 }.
            Viewer().OpenViewer(provider, () => saved.Add(provider.CurrentImageIndex));
            var pager = Find<ViewPager2>(provider, Resource.Id.ImageViewerFragment_Pager);

            Assert.Equal((3, 2), (Shown(pager).Width, Shown(pager).Height));
            pager.CurrentItem = 1;
            Assert.Equal((5, 7), (Shown(pager).Width, Shown(pager).Height));

            var save = Find<Button>(provider, Resource.Id.ImageViewerFragment_Save);
            Assert.Equal(ViewStates.Visible, save.Visibility);
            save.PerformClick();
            Assert.Equal(new[] { 1 }, saved);
        }

        [Fact]
        public void HidesSaveWithoutSaveAction()
        {
            var provider = new Provider();
            Viewer().OpenViewer(provider);

            Assert.Equal(ViewStates.Gone, Find<Button>(provider, Resource.Id.ImageViewerFragment_Save).Visibility);
        }

        [Fact]
        public void RefusesPageThatIsNoAppCompatActivity()
        {
            // A plain object as page must make OpenViewer throw; Assert.Throws passes only for
            // exactly Exception, not for a subtype.
            Assert.Throws<Exception>(() => Viewer().OpenViewer(new Provider { Page = new object() }));
        }

        [Fact]
        public void PagesToPictureAddedAfterOpeningAndShowsNoBitmapForBadOrMissingBytes()
        {
            var provider = new Provider();
            Viewer().OpenViewer(provider);
            var pager = Find<ViewPager2>(provider, Resource.Id.ImageViewerFragment_Pager);

            // Adds a third entry after opening; the asserts below check that paging to it works
            // and that three bytes that are no picture give a null bitmap.
            provider.Images.Add(new byte[] { 1, 2, 3 });
            pager.CurrentItem = 2;

            Assert.Equal(2, pager.CurrentItem);
            Assert.Null(Shown(pager));

            // A null entry checks the same for missing bytes, at index 3.
            provider.Images.Add(null);
            pager.CurrentItem = 3;
            Assert.Null(Shown(pager));
        }
    }
}
