// Test helper: the name of WPF's BitmapImage for Mono, which has no PresentationCore; it is never run.
namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
    }
}
