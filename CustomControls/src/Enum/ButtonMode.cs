/*
 * Choices for what a button shows; ElementButtonProperty defaults to Content.
 */
namespace CustomControls.Enum;

    public enum ButtonMode
    {
        Image,
        Text,
        Content,
        ImageText,
        ImageContent,
        Loading
    }
