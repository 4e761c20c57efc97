// Stand-in for SharpVectors' SvgViewbox (the SharpVectors packages are not served here): a plain
// Viewbox under the XAML namespace the About window uses. It draws no SVG; the window shows an
// empty box where the logos would be, and its MouseDown handlers work as before.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://sharpvectors.codeplex.com/svgc/", "SharpVectors.Converters")]

namespace SharpVectors.Converters
{
    public class SvgViewbox : Viewbox
    {
    }
}
