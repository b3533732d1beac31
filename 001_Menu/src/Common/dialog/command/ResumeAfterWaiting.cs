namespace Common.dialog.command
{
    /// <summary>
    /// Called by DelayAnimation.Wait once its delay is over.
    /// </summary>
    public delegate void ResumeAfterWaiting();
}
