/*
 * Holds meat and fruit counts set in the Inspector and exposes them read-only.
 */
using UnityEngine;

namespace LetterboxCamera
{
    public class DragonClass : MonoBehaviour
    {
        [SerializeField] private int meat, fruit;

        public int GetMeat() => meat;
        public int GetFruit() => fruit;
    }
}
