namespace Common.dialog.model.xml
{
    /// <summary>
    /// What a DialogAction does, named as the dialog XML writes it.
    /// </summary>
    public enum ActionTypeEnum
    {
        Text,
        Animation,
        ChangeSprite,
        ChangeCharacter,
        Flash,
        Pause,
        Shake,
        HideElement,
        InverseCharacter,
        SpecialActionDispatch,
        BringInterrupt,
        HideInterrupt,
        BlockClicks,
        UnblockClicks
    }
}
