/*
 * Shows the credits in a dialog as soon as the scene starts. When the dialog's back button or the
 * back action fires, it hides the dialog and loads the simple menu. Awake looks up the scene's
 * NewDialog and Loading first so that Start can use them.
 */
using UnityEngine;

public class CreditsScreenDialog : MonoBehaviour, NewDialog.DialogListener
{
    /// <summary>
    /// Preference key shared with OutroText, which treats the value 1 as a request to show the
    /// ending text and then resets it to 0.
    /// </summary>
    public static string PREFS_SHOW_ENDING = "showEnding";
    private NewDialog dialog;
    private Loading loading;

    private void Awake()
    {
        loading = (Loading) FindObjectOfType(typeof (Loading));
        dialog = (NewDialog) FindObjectOfType(typeof (NewDialog));
    }

    // Use this for initialization
    private void Start()
    {
        dialog.showDialog("credits", 
            "Jan Kowal (studio-one.example)\n" +
            " 2D,3D,programming\n" +
            "Piotr Nowak (design-two.example)\n" +
            "icons, layout\n" +
            "Adam Lis - 3D models",
                          false, string.Empty, "back", this);
    }

    public void onBackPressed(int id)
    {
        // Routes the back action through the same close path as the dialog's button, so both hide
        // the dialog and load the menu.
        onClosed( 0, 0);
    }

    public void onClosed(int id, int button)
    {
        dialog.hide(1);
        loading.startLoading( LoadingStates.SIMPLE_MENU, false);
    }

    private void Update()
    {
    }
}
