// Stand-in for the EVP vehicle physics package: no physics, only the input and nitro state that
// GameplayScript sets.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public float steerInput;
        public bool tilt;
        public void SetSteerInput(float input) => steerInput = input;
        public void SetTilt() => tilt = true;
    }

    public class VehicleNitro : MonoBehaviour
    {
        public bool nitro;
        public void NitroButtonClickedDown1() => nitro = true;
        public void NitroButtonClickedUp1() => nitro = false;
    }
}
