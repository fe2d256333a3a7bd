/*
 * Acts as the parent of the selected walls, so they can be checked, released or deselected as a
 * group. self is set in Start, so it is null until then.
 */
using UnityEngine;


public class SSelectedWalls : MonoBehaviour
{
    public static SSelectedWalls self;
	
	public SSelectedWalls() {
        
    }
    void Start() {
        self = this;
    }

    public void OnLoseFocus() {
        // The loop ends only if unsetSelected moves each wall out from under this object;
        // otherwise childCount never drops.
        while(self.transform.childCount > 0) {
            self.transform.GetChild(0).GetComponent<SWall>().unsetSelected();
        }
    }

    public bool isSizeInFreeCell(){
        bool isIn = true;
        // Returns true only when every child wall is valid, and also returns true when nothing is
        // selected.
        for(int i = 0; i < transform.childCount; i ++) {
            if(!transform.GetChild(i).GetComponent<SWall>().isValid()) {
                isIn = false;
            }
        }
        return isIn;
    }

    public void UnPress() {
        for(int i = 0; i < transform.childCount; i ++) {
            transform.GetChild(i).GetComponent<SWall>().doUnPress();
        }
    }

}
