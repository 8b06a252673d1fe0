using System;
using UnityEngine;

public class NguiStartActive : MonoBehaviour {
    #region Fields

    public Boolean DisableOnStart = true;

    #endregion

    /*
        THIS METHOD WILL BE USED TO DI OBJECTS THAT WANT TO NOT BE UNINTENTIONALLY ACTIVE
        WHEN INSPECTOR CHANGES OCCUR
    */

    #region Methods

    void Awake() {
        // Despite the name, true makes the object active and false hides it at Awake.
        NGUITools.SetActive(gameObject, DisableOnStart);
    }

    #endregion
}
