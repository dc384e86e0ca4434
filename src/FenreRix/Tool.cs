/*
 * Static helpers: a shuffled index permutation, a grid of 2D points, lookup of objects by several
 * tags, index-paired and masked list operations, and a child enumerator; only the shuffle uses the
 * shared static random generator.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


namespace fenreRix
{
    public class Tool
    {
		public static System.Random LRandom = new System.Random(System.DateTime.Now.Second);

		/// <summary>
		/// Fisher–Yates shuffle: fills 0..length-1, then from the last position down swaps each
		/// entry with a random position at or below it; a length of 0 or 1 comes back unchanged.
		/// </summary>
		public static int[] BuildRandomSequence(int length)
		{
			int[] array = new int[length];
			  for (int j = 0; j < array.Length; j++)
			  {
				 array[j] = j;
			  }
			  int index = 0;
			  int index2 = 0;
			  for (int i2 = array.Length - 1; i2 > 0; i2--)
			  {
				 index = LRandom.Next(0, i2 + 1);
				 index2 = array[i2];
				 array[i2] = array[index];
				 array[index] = index2;
			  }
			  return array;
		}
		/// <summary>
		/// Walks x then y inclusively by their steps, so bounds 0..1 with step 0.5 on both axes
		/// give 9 points in x-major order.
		/// </summary>
		public static List<Vector2> getBitList(float minx,float maxx,float miny,float maxy,float stepx,float stepy){
			List<Vector2> rVector2 = new List<Vector2>();
			for(float x = minx; x <= maxx; x += stepx){
				for(float y = miny; y <= maxy; y += stepy){
					Vector2 v2 = new Vector2(x,y);
					rVector2.Add(v2);
				}
			}
			return rVector2;
		}

		public static IEnumerable<GameObject> getGObjsByTag(params string[] str){
			foreach(string s in str){
				foreach(GameObject goj in GameObject.FindGameObjectsWithTag(s)){
					yield return goj;
				}
			}
		}

		/// <summary>
		/// The loop runs over tlist's count, so ylist must hold at least as many items.
		/// </summary>
		public static void ListMapList<T, Y>(IList<T> tlist,IList<Y> ylist, Action<T, Y> action){
			for (int i = 0; i < tlist.Count; i++)
			{
				action(tlist[i],ylist[i]);
			}
		}

		/// <summary>
		/// The result length follows bolist, so tlist must be at least as long as the mask.
		/// </summary>
		public static List<T> ListMask<T>(IList<T> tlist, bool[] bolist)
		{
			List<T> rtlist = new List<T>();
			  for (int i = 0; i < bolist.Length; i++)
				 if (bolist[i]) {
					rtlist.Add(tlist[i]);
				 }
			  return rtlist;
		}


		public static void Traversal<T>(IEnumerable<T> list, Action<T> action)
		{
			 foreach (T item in list) {
				action(item);
			 }
		}


		public static IEnumerable<Transform> getTransformAllChild(Transform tf){
			foreach(Transform childTF in tf){
				yield return childTF;
			}
		}
    }
}
