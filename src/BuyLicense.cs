/*
 * Opens the vendor's purchase page in the system browser when BuyBt is called.
 */
using UnityEngine;

public class BuyLicense : MonoBehaviour
{
    public void BuyBt()
    {
        Application.OpenURL("https://vendor.example/domeport/");
    }
}
