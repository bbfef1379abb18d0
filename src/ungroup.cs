/*
 * bibi dissolves a group. It looks for a GroupsG entry that contains every selected unit and
 * removes it from both GroupsG and Groups.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;


public class ungroup : MonoBehaviour
{
  public GameObject cam;
  public GameObject zomb;
  public int mustafa;
  public List<Vector2> sigment;
  public int pookie;

  void Start ()
  {
  }

  public void bibi()
  {
    if (zomb.GetComponent<addsel>().selectedUnits.Count > 0)
    {
      sigment.Clear();
      pookie = -1;
      for (int i = 0; i < cam.GetComponent<normal>().GroupsG.Count; i++)
      {
        mustafa = 0;
        for (int j = 0; j < zomb.GetComponent<addsel>().selectedUnits.Count; j++)
        {
          if (cam.GetComponent<normal>().GroupsG[i].Contains(zomb.GetComponent<addsel>().selectedUnits[j]))
          {
            mustafa++;
          }
        }
        // If several groups hold all the selected units, the last one wins: with groups 1 and 3
        // matching, pookie ends at 3.
        if (mustafa == zomb.GetComponent<addsel>().selectedUnits.Count)
        {
          pookie = i;
        }
      }
      // A value of -1 means no group holds them all. Groups must stay index-aligned with GroupsG,
      // because the same index is removed from both.
      if (pookie != -1)
      {
        cam.GetComponent<normal>().GroupsG.RemoveAt(pookie);
        cam.GetComponent<normal>().Groups.RemoveAt(pookie);
      }
    }
  }
}
