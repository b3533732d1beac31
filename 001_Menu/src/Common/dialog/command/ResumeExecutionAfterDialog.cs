namespace Common.dialog.command
{
    /// <summary>
    /// Called when a dialog started by ControlDialogCommand ends; false when no dialog was shown.
    /// </summary>
    public delegate void ResumeExecutionAfterDialog(bool hasDialog);
}
