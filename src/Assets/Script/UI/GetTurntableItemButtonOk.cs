/*
 * Clicking closes the current dialog through the dialog root controller.
 */
using UnityEngine;
using UI;
using GameClient;

public class GetTurntableItemButtonOk : MonoBehaviour
{
    void OnClick()
    {
        DialogRootController.instance.CloseDialog();
    }
}
