/*
 * Sets the UI Animator's "UD" bool every frame: false while the pointer is over a UI element, true
 * otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UpandDown : MonoBehaviour
{
    public GameObject UI;

    // Update is called once per frame
    void Update()
    {
        if(EventSystem.current.IsPointerOverGameObject())
        {
            UI.GetComponent<Animator>().SetBool("UD", false);
        }
        else
        {
            UI.GetComponent<Animator>().SetBool("UD", true);
        }
    }
    IEnumerator Up()
    {
        yield return new WaitForSeconds(1);
        UI.GetComponent<Animator>().SetBool("UD", true);
    }
}
