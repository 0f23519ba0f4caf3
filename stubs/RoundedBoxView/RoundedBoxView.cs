// Stand-in for the RoundedBoxView plugin (not served here): a BoxView, whose CornerRadius
// already rounds its corners.
using Xamarin.Forms;

namespace RoundedBoxView.Forms.Plugin.Abstractions
{
    public class RoundedBoxView : BoxView
    {
    }
}
