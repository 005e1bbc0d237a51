/*
 * Logs each connected controller's name and maps a value linearly between ranges.
 */
using UnityEngine;

namespace ElbeBex
{
    public static class CommonTools
    {
        public static void ListConnectedControllers()
        {
            foreach (string controller in Input.GetJoystickNames())
            {
                Debug.Log("controller connected: " + controller);
            }
        }

        public static float MapValue(float value, float fromMin, float fromMax, float toMin, float toMax)
        {
            // Unclamped: 5 from 0..10 to 100..200 gives 150.
            return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
        }
    }
}
