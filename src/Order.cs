/*
 * Holds one random order: a drink index from 0 to 4, plus sushi and udon lists whose first entry
 * is the topping and optional second entry is the sauce.
 */
using System.Collections.Generic;

public class Order {

    public int drink;

    public List<string> sushi;

    public List<string> udon;


    public void GenerateRandom()
    {
        drink = UnityEngine.Random.Range(0, 5);

        sushi = new List<string>();
        sushi.Add(UnityEngine.Random.Range(0, 100) >= 50 ? "Tomato" : "Fish");
        // A sauce is added when the roll is 0-65, that is 66 of 100 values.
        if (UnityEngine.Random.Range(0, 100) < 66)
        {
            sushi.Add(RandomizeSauce());
        }

        udon = new List<string>();
        udon.Add(UnityEngine.Random.Range(0, 100) >= 50 ? "Egg" : "Fish");
        if (UnityEngine.Random.Range(0, 100) < 66)
        {
            udon.Add(RandomizeSauce());
        }
    }

    private string RandomizeSauce()
    {
        var val = UnityEngine.Random.Range(0, 100);
        // 0-32 gives Mustard, 33-65 Mayonnaise and 66-99 Kepchuk.
        return val < 66 ? (val < 33 ? "Mustard" : "Mayonnaise") : "Kepchuk";
    }
}
