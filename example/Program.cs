/*
 * Opens the image viewer over a new activity on the files named on the command line, then pages
 * through them one at a time, printing each picture's size and pressing Save on every page.
 * FileSource hands the viewer the activity and each file's bytes. Batch maps each registered type
 * to a factory, so the IImageViewer that ImageViewerModule registers can be resolved. The save
 * action reads CurrentImageIndex, which the viewer sets before saving.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ViewPager2.Widget;
using SolmeTix.ImageViewer.Android;
using SolmeTix.ImageViewer.Core;
using SolmeTix.ImageViewer.Core.Platform.Android;

Console.WriteLine($"SolmeTix.ImageViewer.Android {ProjectMetadata.Version}");

var page = new AppCompatActivity();
var source = new FileSource(page, args);
var batch = new Batch();
new ImageViewerModule().RegisterServices(batch);
// The action runs only when Save is pressed, so it prints the file of the page shown then: after
// paging to item 1, that is args[1].
batch.Resolve<IImageViewer>().OpenViewer(source, () => Console.WriteLine($"save: {args[source.CurrentImageIndex]}"));

var pager = page.FindViewById<ViewPager2>(Resource.Id.ImageViewerFragment_Pager);
for (int i = 0; i < args.Length; i++)
{
    // Paging to item i shows the i-th file, so the size read next belongs to args[i].
    pager.CurrentItem = i;
    var bitmap = ((BitmapDrawable)pager.FindViewById<AppCompatImageView>(Resource.Id.ImageItemFragment_Image).Drawable).Bitmap;
    Console.WriteLine($"page {i + 1} of {args.Length}: {args[i]}: " + (bitmap == null ? "no picture" : $"{bitmap.Width}x{bitmap.Height}"));
    page.FindViewById<Button>(Resource.Id.ImageViewerFragment_Save).PerformClick();
}

/// <summary>The app's pictures: the files named on the command line, in order.</summary>
class FileSource(object page, string[] files) : ISourceProvider
{
    public int CurrentImageIndex { get; set; }
    public object GetPageView() => page;
    public int GetImagesCount() => files.Length;
    public byte[] GetImageData(int index) => File.ReadAllBytes(files[index]);
}

/// <summary>The app's composition: a factory for each registered type.</summary>
class Batch : ICompositionBatch
{
    readonly Dictionary<Type, Func<object>> _factories = new();

    public void Register<T>(Func<T> factory) => _factories[typeof(T)] = () => factory();

    public T Resolve<T>() => (T)_factories[typeof(T)]();
}
