/*
 * Maps a scrollbar value from 0 to 1 onto a cross-platform input axis from -1 to 1.
 */
using UnityEngine;
namespace UnityStandardAssets.CrossPlatformInput
{
    public class InputAxisScrollbar : MonoBehaviour
    {
        public string axis;
        void Update()
        {
            
        }

        public void HandleInput(float value)
        { 
            // Example: 0.75 gives 0.5, and 0.5 gives 0.
            CrossPlatformInputManager.SetAxis(axis, value * 2f - 1f);
        }
    }
}
