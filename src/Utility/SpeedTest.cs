/*
 * Declares Start, Update and three helper methods, all with empty bodies.
 */
using UnityEngine;

namespace Utility
{
    public class SpeedTest : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {

        }

        void DoWork()
        {
        }


        void Method()
        {

        }

        void Method2()
        {
            
        }

    }
}
