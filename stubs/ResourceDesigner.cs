// Stand-in for the resource designer that the Android build generates from src/Android/Resources.
namespace _Microsoft.Android.Resource.Designer
{
    public class Resource
    {
        public class Layout
        {
            public const int ImageItemFragment = 0x7f0b0000;
            public const int ImageViewerFragment = 0x7f0b0001;
        }

        public class Id
        {
            public const int ImageItemFragment_Image = 0x7f080000;
            public const int ImageViewerFragment_Pager = 0x7f080001;
            public const int ImageViewerFragment_Save = 0x7f080002;
        }
    }
}
