/*
 * Shows the window and plays its Show animation. ShowWindowAction then calls the stored method by
 * name on the stored MonoBehaviour, skipping the call if none was given, and HideWindowAction
 * hides the window.
 */
using UnityEngine;

public class TransitionWindow : ELWindow<TransitionWindow> {
	private MonoBehaviour showInvoke;
    private string showInvokeMethod;
    public Animator animator;

    public void ShowWindow(MonoBehaviour showInvoke, string showInvokeMethod) {
        this.showInvoke = showInvoke;
        this.showInvokeMethod = showInvokeMethod;
        
        ShowWindow();
        animator.Play("Show");
    }

    private void ShowWindowAction() {
        if (showInvoke != null) {
            showInvoke.Invoke(showInvokeMethod, 0f);
        }
    }

    private void HideWindowAction() {
        HideWindow();
    }
}
