/*
 * An empty DependencyObject subclass that declares no properties or behavior of its own.
 */
using System.Windows;
using CustomControls.Enum;

namespace CustomControls.Controls.ElementProperty
{
    public class ElementBaseProperty:DependencyObject
    {
    }
}
