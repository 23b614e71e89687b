namespace Project.Structure.SEnum
{
    /// <summary>
    /// Transition effect of a page navigation; None shows the page without one.
    /// </summary>
    public enum NavigationAnimationType
    {
        None,
        NavigationForward,
        NavigationBack,
        NextForward,
        BackOut
    }
}
