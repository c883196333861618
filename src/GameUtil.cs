/*
 * Static helpers: an in-place random shuffle of an int array and a routine that destroys all
 * children of an object.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class GameUtil
{
    //输入数组
    public static int[] RandomArray(int[] array)
    {
        for (int i = 0; i<array.Length ;i++)
        {
            // The int overload excludes its upper bound, so index runs from i to the last slot;
            // for length 3, i=0 picks 0–2 and i=2 only 2.
            int index = Random.Range(i, array.Length);

            int temp = array[i];
            array[i] = array[index];
            array[index] = temp;
        }
        // The same array comes back, shuffled in place.
        return array;
    }
    public static void RemoveAllChild(GameObject obj)
    {
        if (!obj)
        {
            Debug.Log("删除对象不能为空");
            return;
        }
        foreach (Transform child in obj.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

}
