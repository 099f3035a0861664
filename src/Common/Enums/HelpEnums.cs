namespace Common.Enums
{
    /// <summary>
    /// Help element (block) types
    /// </summary>
    public enum HelpElementTypes : byte
    {
        header=1,
        text,
        image,
        text_and_image,
        /// <summary>
        /// Opened when touched collapsed element, and viceversa
        /// </summary>
        collapsable_text,
        text_with_header,
        text_with_button,
        divider,
    }
}
