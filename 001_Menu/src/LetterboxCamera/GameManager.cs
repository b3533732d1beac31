using UnityEngine;

namespace LetterboxCamera
{
    public class GameManager : MonoBehaviour
    {
        public DragonClass player;
        /// <summary>
        /// Reaching either target counts. The test is equality, so it holds only while a count is
        /// exactly at its target.
        /// </summary>
        public int meatToWin = 3, fruitToWin = 3;
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            //victory condition
            if(player.GetMeat() == meatToWin || player.GetFruit() == fruitToWin )
            {
                //print score for testing
                Debug.Log("You've Won " + "Meat "+player.GetMeat() + " Fruit "+player.GetFruit());
            }       
        }
    }
}
