/*
 * Toggles the Expanded flag on the parent's Animator when clicked. A static copy of the last
 * Animator set in Awake lets ForceCloseMenu collapse that menu from anywhere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenMenuButton : MonoBehaviour
{
    private Animator _animator;
    private static Animator _animatorInternal;

    private static readonly int Expanded = Animator.StringToHash("Expanded");

    private void Awake()
    {
        _animator         = transform.parent.GetComponent<Animator>();
        _animatorInternal = _animator;
    }

    public void ClickButton()
    {
        _animator.SetBool(Expanded, !_animator.GetBool(Expanded));
    }

    public static void ForceCloseMenu()
    {
        _animatorInternal.SetBool(Expanded, false);
    }
}
