using UnityEngine.UI;

/// <summary>
/// Loading dialog with no behaviour of its own beyond BaseDialog.
/// </summary>
public class LoadingWidget : BaseDialog
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
