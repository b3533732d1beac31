namespace Common.dialog.model.xml
{
    /// <summary>
    /// The part of the dialog view an action works on; None for actions on no part.
    /// </summary>
    public enum DialogElementEnum
    {
        None,
        CharacterOne,
        CharacterTwo,
        CharacterThree,
        CharacterFour,
        DialogBox,
        DialogPanel,
        TitleText,
        TitleBackground,
        HellinkOne,
        HellinkTwo,
        HellinkThree,
        HellinkFour,
        Highlight,
        CharacterNameOne,
        CharacterNameTwo
    }
}
