using UnityEngine;
using UnityEngine.UI;

namespace LetterboxCamera
{
    public class FoodTracker : MonoBehaviour
    {
        public DragonClass dragon;
        public Text[] textPieces;
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Rewritten every frame, so each label follows the current fruit plus meat total.
            for(int i=0; i<textPieces.Length; i++)
            {
                textPieces[i].text = (dragon.GetFruit() + dragon.GetMeat()).ToString();
            }
        }
    }
}
