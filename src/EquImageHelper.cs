/*
 * Exposes four parameterless methods that each forward to the matching numbered item change method
 * on the assigned EquipmentManager.
 */
using UnityEngine;

public class EquImageHelper : MonoBehaviour
{

    public EquipmentManager equManager;

    public void SetImage1()
    {
        equManager.item1Change();
    }

    public void SetImage2()
    {
        equManager.item2Change();
    }

    public void SetImage3()
    {
        equManager.item3Change();
    }

    public void SetImage4()
    {
        equManager.item4Change();
    }
}
