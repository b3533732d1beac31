/*
 * On Start, loads a dialog XML from a fixed absolute disk path and shows its sequence with Id 0
 * through the DialogView on the same object.
 */
using Common.dialog.model.xml;
using UnityEngine;

namespace Common.dialog.view
{
    public class TempTestController : MonoBehaviour
    {
        private void Start()
        {
            DialogView DialogViewScript = GetComponent<DialogView>();
            DialogsModel DialogsModelScript = DialogsModel.LoadPath("/Users/devuser/Developer/Unity/Studio/Hellink_Project/Assets/Tests/TestDialog.xml");
            DialogViewScript.DisplaySequence(DialogsModelScript.GetDialog(0));
        }
    }
}
