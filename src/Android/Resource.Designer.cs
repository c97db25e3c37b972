namespace SolmeTix.ImageViewer.Android {
	public class Resource : _Microsoft.Android.Resource.Designer.Resource {
        public Resource() {
        }
    }
}
