/*
 * Holds nine kittens in two rows and hands them out for sacrifice. Init spawns five into
 * bottomRowKittens, then four into topRowKittens, at fixed local positions. SacrificeAKitten picks
 * a random kitten from the top row first, then from the bottom row. DestroyKittensFromResumingGame
 * removes kittens from the front of the lists in the same row order. Once the bottom row is empty,
 * the basket's BoxCollider2D is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PixelKittenBasket : MonoBehaviour {
    public List<PixelKitten> topRowKittens;
    public List<PixelKitten> bottomRowKittens;
    public GameObject kittenPrefab;
    public Hero hero;
    
    /// <summary>
    /// Creates both lists so that Count and Add work before Init runs.
    /// </summary>
    public PixelKittenBasket()
    {
        this.topRowKittens = new List<PixelKitten>();
        this.bottomRowKittens = new List<PixelKitten>();
    }

    public virtual void DestroyKittensFromResumingGame(int numberToDestroy)
    {
        // Steps past the number of remaining kittens remove nothing.
        for (; numberToDestroy > 0; numberToDestroy --)
        {

            if (topRowKittens.Count > 0)
            {
                UnityEngine.Object.Destroy(topRowKittens[0].gameObject);
                topRowKittens.RemoveAt(0);
            }
            else if (bottomRowKittens.Count > 0)
            {
                UnityEngine.Object.Destroy(bottomRowKittens[0].gameObject);
                bottomRowKittens.RemoveAt(0);
            }
        }
        // The collider turns off only when the bottom row is empty, which happens after the top
        // row has already been emptied.
        if (bottomRowKittens.Count == 0)
        {
            ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = false;
        }
    }

    public virtual void Init(Hero newHero)
    {
        hero = newHero;

        // Sorting offsets grow from 10 to 90, so each later kitten is drawn further back.
        InstantiateKitten(-1.540839f, 1.183421f, 10);
        InstantiateKitten(-0.646143f, 1.297034f, 20);
        InstantiateKitten(0.1491438f, 1.140819f, 30);
        InstantiateKitten(0.9018258f, 1.226034f, 40);
        InstantiateKitten(1.455683f, 0.9988036f, 50);

        InstantiateKitten(-1.271948f, 1.922952f, 60);
        InstantiateKitten(-0.1435757f, 1.873172f, 70);
        InstantiateKitten(0.6529222f, 1.939553f, 80);
        InstantiateKitten(1.432825f, 1.823387f, 90);
    }

    public virtual void InstantiateKitten(float x, float y, int order)
    {
        PixelKitten copiedKitten = (PixelKitten)((GameObject)Object.Instantiate(kittenPrefab)).GetComponent(typeof(PixelKitten));
        copiedKitten.transform.parent = this.transform;
        copiedKitten.transform.localPosition = new Vector3(x, y, 0);
        copiedKitten.DecreaseSortingOrders(order);
        // The first five kittens created fill the bottom row; the rest go to the top row.
        if (bottomRowKittens.Count < 5)
        {
            bottomRowKittens.Add(copiedKitten);
        }
        else
        {
            topRowKittens.Add(copiedKitten);
        }
        // Init runs after parenting and placement, so origY is the kitten's world height inside
        // the basket.
        copiedKitten.Init(hero);
    }
    
    public virtual void SacrificeAKitten()
    {
        PixelKitten kitten = null;
        if (topRowKittens.Count > 0)
        {
            // The integer Random.Range excludes its maximum, so any index from 0 to Count-1 can be
            // chosen.
            kitten = topRowKittens[Random.Range(0, topRowKittens.Count)];
            topRowKittens.Remove(kitten);
        }
        else if (bottomRowKittens.Count > 0)
        {
            kitten = bottomRowKittens[Random.Range(0, bottomRowKittens.Count)];
            bottomRowKittens.Remove(kitten);
        }
        kitten.Sacrifice();

        if (bottomRowKittens.Count == 0)
        {
            ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = false;
        }
    }
}
