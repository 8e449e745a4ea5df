/*
 * Holds one block record (a name, a quantity and a list of Mechanic entries) and converts it to
 * and from the Hashtable shape that MiniJSON produces. getHash writes the same keys that the
 * Hashtable constructor reads, so its output can be decoded back into an equal block.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class Block
{
    public Block(string name = "", int quantity = 0)
    {
        this.Name = name;
        this.Quantity = quantity;
        this.Mechanics = new List<Mechanic>();
        this.isReview = false;
    }
    public Block(Hashtable item)
    {
        Name = item["Name"].ToString();
        Quantity = Convert.ToInt32(item["Quantity"]);
        isReview = false;
        Mechanics = new List<Mechanic>();

        // The entry must be a JSON array of objects; a missing "Mechanics" key leaves this null
        // and the loop then throws.
        var mechanics = item["Mechanics"] as ArrayList;
        for (int i = 0; i < mechanics.Count; i++)
        {
           Hashtable mechanic = mechanics[i] as Hashtable;
           Mechanics.Add(new Mechanic(mechanic));
        }
    }

    public string Name { get; set; }

    public int Quantity { get; set; }

    public List<Mechanic> Mechanics { get; set; }

    public bool isReview { get; set; }

    public Hashtable getHash()
    {
        Hashtable hash = new Hashtable() { 
            {"Name",this.Name},    
            {"Quantity",this.Quantity},
        };
        var arrayMechanics = new ArrayList();
        for (int i = 0; i < Mechanics.Count; i++)
        {
            arrayMechanics.Add(Mechanics[i].getHash());
        }
        hash.Add("Mechanics",arrayMechanics);
        return hash;
    }

}
