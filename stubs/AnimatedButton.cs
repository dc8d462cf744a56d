// Stand-in for a UI kit's AnimatedButton; not its code: the one member the game's scripts set.
using UnityEngine;

public class AnimatedButton : MonoBehaviour
{
    public bool interactable = true;
}
