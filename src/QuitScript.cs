/*
 * Public wrapper around Application.Quit, which has no effect in the editor.
 */
using UnityEngine;

public class QuitScript : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
