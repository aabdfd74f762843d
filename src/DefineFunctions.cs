/*
 * Shows an integer zero-padded to five digits: 42 becomes 00042.
 */
using UnityEngine;

public class DefineFunctions {
    public static void SetTextFormat (int value, UnityEngine.UI.Text _text) {
        _text.text = string.Format ("{0:D5}", value);
    }
}
