/*
 * Singleton component holding an injected IMainModel; its Update does nothing.
 */
using Menu.model;
using UnityEngine;

public class ReturnMenu : Singleton<ReturnMenu>
{
    [Inject]
    public IMainModel model { get; set; }

    private float TimeSincePressed;
    protected ReturnMenu() { }

    private void Update()
    {

    }
}
