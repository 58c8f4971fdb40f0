// Stand-in for Standard Assets' first-person controller: only the flag the scripts set while a UI
// slider is held. No movement is simulated.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [RequireComponent(typeof(CharacterController))]
    public class FirstPersonController : MonoBehaviour
    {
        public bool _isSliderDown;
    }
}
