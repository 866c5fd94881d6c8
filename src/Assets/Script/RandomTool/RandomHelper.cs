/*
 * Picks count items from a weighted list without repeats. Each item's weight plus one is added to
 * a random value drawn from the range of the total weight. Items are then sorted by this score,
 * highest first, and the first count are taken. The generator is seeded from a cryptographic RNG.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Random = System.Random;

namespace Assets.Script.RandomTool
{
    public class RandomHelper
    {
        ///设置带权重的随机数 , 并返回其中的count个(避免重复)

        ///随机的范围

        ///被随机的对象列表

        ///需要返回的值数量
        public static List<T> GetRandomList<T>(List<T> list, int count) where T : IRandomObject
        {
            // When count is out of range or covers the whole list, the input list instance itself
            // is returned, not a new list.
            if (list == null || list.Count <= count || count <= 0)
            {
                return list;
            }

            int totalWeight = 0;//总权重
            for (int i = 0; i < list.Count; i++)
            {
                // The +1 gives zero-weight items a nonzero share. For example, weights 0 and 9
                // give a total of 11.
                totalWeight += list[i].Weight+1;//总权重;
            }

            Random random = new Random(GetRandomSeed());//创建一个随机数生成器
            List<KeyValuePair<int, int>> weightList = new List<KeyValuePair<int, int>>();

            for (int i = 0; i < list.Count; i++)
            {       
                //新权重 = 权重+【1-总权重之间的一个随机数】
                int newRandomWeight = list[i].Weight + 1 + random.Next(0, totalWeight);

                weightList.Add(new KeyValuePair<int, int>(i, newRandomWeight));
            }

            weightList.Sort((kvp1, kvp2) =>
           {
               return kvp2.Value - kvp1.Value;
           }); //按权重 降序排列

            List<T> result = new List<T>();
            for (int j = 0; j < count; j++)
            {
                T t = list[weightList[j].Key];
                result.Add(t);
            }

            return result;
        }

        public static int GetRandomSeed()
        {
            byte[] bytes = new byte[4];
            System.Security.Cryptography.RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(bytes);
            // The four random bytes can form any int, negative ones included.
            return BitConverter.ToInt32(bytes, 0);
        }

    }
}
