/*
 * A node in an undirected graph of sugar types; the second constructor links the new node and
 * other in both connection lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class FakeSugar {
    public FakeSugar(int type) 
    {
        this.type = type;

        connectedSugars = new List<FakeSugar>();
    }

    public FakeSugar(int type, FakeSugar other)
    {
        this.type = type;
        connectedSugars = new List<FakeSugar>();
        connectedSugars.Add(other);
        other.connectedSugars.Add(this);
    }

    public int type;

    [HideInInspector]
    public List<FakeSugar> connectedSugars;
}
