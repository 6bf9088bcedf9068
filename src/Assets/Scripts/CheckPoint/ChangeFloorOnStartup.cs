/*
 * Picks a floor material when a platform wakes, based on how far the player has run since the last
 * distance reset. The chosen material is applied to every listed floor renderer.
 */
using UnityEngine;

//ne pastram culsotul pe platforma
namespace InfiniteRunner.InfiniteGenerator {
	public class ChangeFloorOnStartup : MonoBehaviour {
		public MeshRenderer[] floorRenderer;
		public Material[] materialFloor;//toate platformele
		
		int currentMaterial;
		// Use this for initialization
		void Awake () {
			// Bands are measured from distanceAtLastReset: 0-200 gives material 0, 200-400 gives
			// 1, 400-800 gives 2, 800-1500 gives 3, 1500-2500 gives 4, and anything beyond 2500
			// goes back to 0. For example, a reset at 1000 and a distance of 1300 leaves 300,
			// which selects material 1.
			if(InfiniteObjectGenerator.distanceRunPlayer > 0 + InfiniteObjectGenerator.distanceAtLastReset &&
				InfiniteObjectGenerator.distanceRunPlayer < 200 + InfiniteObjectGenerator.distanceAtLastReset){
				currentMaterial = 0;
			}
			if(InfiniteObjectGenerator.distanceRunPlayer > 200 + InfiniteObjectGenerator.distanceAtLastReset &&
				InfiniteObjectGenerator.distanceRunPlayer < 400 + InfiniteObjectGenerator.distanceAtLastReset){
				currentMaterial = 1;
			}
			if(InfiniteObjectGenerator.distanceRunPlayer > 400 + InfiniteObjectGenerator.distanceAtLastReset &&
				InfiniteObjectGenerator.distanceRunPlayer < 800 + InfiniteObjectGenerator.distanceAtLastReset){
				currentMaterial = 2;
			}
			if(InfiniteObjectGenerator.distanceRunPlayer > 800 + InfiniteObjectGenerator.distanceAtLastReset &&
				InfiniteObjectGenerator.distanceRunPlayer < 1500 + InfiniteObjectGenerator.distanceAtLastReset){
				currentMaterial = 3;
			}
			if(InfiniteObjectGenerator.distanceRunPlayer > 1500 + InfiniteObjectGenerator.distanceAtLastReset &&
				InfiniteObjectGenerator.distanceRunPlayer < 2500 + InfiniteObjectGenerator.distanceAtLastReset){
				currentMaterial = 4;
			}
			if(InfiniteObjectGenerator.distanceRunPlayer > 2500 + InfiniteObjectGenerator.distanceAtLastReset){
				currentMaterial = 0;
			}
			for(int i=0;i<floorRenderer.Length;i++)
				floorRenderer[i].material = materialFloor[currentMaterial];
		}
	}
}
