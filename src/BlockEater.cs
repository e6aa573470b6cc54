/*
 * Tracks a head piece's grid cell and heading, rotates its model to face one of four directions,
 * and picks which kind of piece follows it by comparing the current heading with the one saved by
 * backupDir. The first call to chooseNextPiece always returns 4. Later calls return 1 for a
 * straight or reversed pair and 2 or 3 for a turn.
 */
using UnityEngine;

public class BlockEater : MonoBehaviour
{
    public int ren, col, dir;
    public Transform model;
    bool firstTime = true;
    public bool isHead = true;

    int lastDir = 1;

    public int LastDir
    {
        get
        {
            return lastDir;
        }

        set
        {
            lastDir = value;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void backupDir()
    {
        lastDir = dir;
    }

    public void changedirection(int newDir)
    {
        // Only 0 to 3 are handled; any other value leaves dir and the model rotation unchanged.
        switch (newDir)
        {
            case 1:
                model.localRotation = Quaternion.Euler(0, 0, 90);
                dir = 1;
                break;
            case 3:
                model.localRotation = Quaternion.Euler(0, 180, 90);
                dir = 3;
                break;
            case 2:
                model.localRotation = Quaternion.Euler(0, 90, 90);
                dir = 2;
                break;
            case 0:
                model.localRotation = Quaternion.Euler(0, 270, 90);
                dir = 0;
                break;
        }
    }

    public int chooseNextPiece()
    {
        if (firstTime)
        {
            firstTime = false;
            return 4;
        }

        // Because && binds before ||, this returns 1 when the headings match or add up to 4 or 2,
        // which also covers the pairs 1/3 and 0/2.
        if (dir == lastDir || (dir != lastDir && (dir + lastDir) == 4 || (dir + lastDir) == 2))
        {
            return 1;
        }
        else
        {
            if (lastDir == 0)
            {
                if (dir == 1) return 3;
                else return 2;
            }
            else
           if (lastDir == 2)
            {
                if (dir == 1) return 2;
                else return 3;
            }
            else
            if(lastDir==1)
            {
                if (dir == 2) return 3;
                else return 2;
            }
            else
            if(lastDir==3)
            {
                if (dir == 2) return 2;
                else return 3;
            }
        }

        return 1;
    }
}
