/*
 * Holds plain data for one level: each Wave pairs a zombie type with a count, and a Level keeps
 * zombie types, wave groups and a plant drag limit.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace Assets.Play.Scripts.ReadFile
{
    public struct Wave
    {
        public int typeZombie, numZombie;
        public Wave(int typeZombie, int numZombie)
        {
            this.typeZombie = typeZombie;
            this.numZombie = numZombie;
        }
    }

    public class Level{
        public List<int> typeZombies;
        public List<Wave[]> lsWave;
        public int numPlantCanDrag;

        /// <summary>
        /// The two lists are stored by reference, so later changes made through the caller's lists
        /// show here too.
        /// </summary>
        public Level(List<int> typeZombies, List<Wave[]> lsWave, int _numPlant) {

            this.lsWave = lsWave;
            this.typeZombies = typeZombies;
            this.numPlantCanDrag = _numPlant;
        }
    }
}
