using UnityEngine;

public class EndGameController : MonoBehaviour
{
    public bool isDoubleRollActive; // wird vom Stern gesetzt
}
