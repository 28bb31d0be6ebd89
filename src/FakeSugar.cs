using UnityEngine;
using System.Collections.Generic;

public class FakeSugar {
    public FakeSugar(int gid) 
    {
        type = gid;

        connectedSugars = new List<FakeSugar>();
    }

    public FakeSugar(int gid, FakeSugar other)
    {
        type = gid;
        connectedSugars = new List<FakeSugar>();
        connectedSugars.Add(other);
        other.connectedSugars.Add(this);
    }

    public int type;

    [HideInInspector]
    public List<FakeSugar> connectedSugars;
}
