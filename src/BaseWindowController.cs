using UnityEngine;
using System;

/// <summary>
/// Base for window controllers, giving shared helpers for instantiating objects and showing toasts.
/// </summary>
public class BaseWindowController : MonoBehaviour {

    // Use this for initialization
    private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

    /// <summary>
    /// The copy is created at the scene root, not under this controller.
    /// </summary>
    public GameObject forceInstantiate(GameObject gameObject)
    {
        return GameObject.Instantiate(gameObject);
    }

    public void ShowBottomToast(String str)
    {
        // Relies on the Player singleton already existing.
        Player.getPlayer().showToast(str);
    }
}
