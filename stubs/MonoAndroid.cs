// Stand-in for Mono.Android, the Android host: views are plain objects, layouts are read from
// Resources/layout in the output folder, and pictures are decoded with SkiaSharp.
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using SkiaSharp;
using Designer = _Microsoft.Android.Resource.Designer.Resource;

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 0x01020002;
        }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject { }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Content.Res
{
    public class Resources { }
}

namespace Android.App
{
    public class Activity
    {
        readonly FrameLayout _content = new() { Id = Resource.Id.Content };

        public Resources Resources { get; } = new();

        public T FindViewById<T>(int id) where T : View => _content.FindViewById<T>(id);
    }
}

namespace Android.Graphics
{
    public class Bitmap
    {
        public int Width { get; init; }
        public int Height { get; init; }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Only the width and height are kept here, while Android returns a bitmap holding the
        /// pixels; both give null for bytes that are not a picture.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            using var codec = SKCodec.Create(new MemoryStream(data, offset, length));
            if (codec == null)
                return null;
            using var decoded = SKBitmap.Decode(codec);
            return new Bitmap { Width = decoded.Width, Height = decoded.Height };
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable { }

    public class BitmapDrawable : Drawable
    {
        /// <summary>
        /// The res argument is ignored; Android uses it to set the drawable's density.
        /// </summary>
        public BitmapDrawable(Resources res, Bitmap bitmap) => Bitmap = bitmap;

        public Bitmap Bitmap { get; }
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible, Invisible, Gone }

    public class View
    {
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }

        public virtual T FindViewById<T>(int id) where T : View => Id == id ? this as T : null;
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new();

        public void AddView(View child) => _children.Add(child);

        public void RemoveAllViews() => _children.Clear();

        public override T FindViewById<T>(int id) =>
            base.FindViewById<T>(id) ?? _children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);
    }

    public class LayoutInflater
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        /// <summary>
        /// Reads the layout XML from the output folder at run time and applies only android:id,
        /// while Android inflates compiled layouts and applies every attribute.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = typeof(Designer.Layout).GetFields().First(f => (int)f.GetValue(null) == resource).Name;
            var view = Build(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")));
            if (!attachToRoot)
                return view;
            root.AddView(view);
            return root;
        }

        static View Build(XElement element)
        {
            var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName.Split('.')[^1]);
            var view = (View)Activator.CreateInstance(type);
            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
                view.Id = (int)typeof(Designer.Id).GetField(id.Split('/')[1]).GetValue(null);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }
    }
}

namespace Android.Widget
{
    public class FrameLayout : ViewGroup { }

    public class ImageView : View
    {
        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class Button : View
    {
        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
    }
}
