using UnityEngine;

public class Cop_Script : MonoBehaviour
{
    // The zombie this cop is engaging; cleared when that zombie dies.
    public GameObject Zomboiii;
    public int State;
}
