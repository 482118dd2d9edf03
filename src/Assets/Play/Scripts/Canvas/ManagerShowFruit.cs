/*
 * Keeps plant unlock flags in PlayerPrefs, keyed by the TypeHelp name: GetInstance lazily builds
 * one shared object whose constructor marks Sunflower and OneShooter open, and CheckFruitOpen
 * reads any flag back.
 */
using UnityEngine;

namespace Assets.Play.Scripts.Canvas
{
    public class ManagerShowFruit : MonoBehaviour
    {

        private static ManagerShowFruit instance = null;

        private ManagerShowFruit()
        {
            OpenFruit(TypeHelp.Sunflower);
            OpenFruit(TypeHelp.OneShooter);
        }

        public static ManagerShowFruit GetInstance()
        {
            if (instance == null)
            {
                instance = new ManagerShowFruit();
            }
            return instance;
        }

        public bool CheckFruitOpen(TypeHelp typeHelp)
        {                                    
            // A missing key reads as the default 0, so a plant never opened counts as closed.
            return PlayerPrefs.GetInt(typeHelp.ToString(), 0) == 0 ? false : true;
        }

        public void OpenFruit(TypeHelp typeHelp)
        {                                   
            PlayerPrefs.SetInt(typeHelp.ToString(), 1);
        }
    }
}
