/*
 * Contract for returning the layout rectangle of the child at a given index.
 */
using System.Windows;

namespace CustomControls.Controls;

    public interface IChildInfo
    {
        Rect GetChildRect(int itemIndex);
    }
