/*
 * Builds a square of grid tiles from GridPrefab under GridParent, and can delete them all; each
 * generation starts from an empty grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class MC_GridView : MonoBehaviour
{

    public GameObject GridPrefab;
    public Transform GridParent;
    public float GridSize;
    public float GridAreaSize;
    public float GridOffset;
    public float targetY;
    public List<GameObject> GridList;

    public void GenerateGrids()
    {
        DeleteAllGrids();
        // There are GridAreaSize tiles per side, so a value of 10 gives 100 tiles.
        for (int row = 0; row < GridAreaSize; row++)
        {
            for (int col = 0; col < GridAreaSize; col++)
            {
                SpawnGridAt(row, col);
            }
        }

        // Shifts the parent by half the area's span: with GridOffset 2 and GridAreaSize 10 it
        // moves to (-10, 0, 10), while the tiles run locally from 0 to 18 in X and from 0 to -18
        // in Z.
        float targetPost = GridOffset * GridAreaSize * 0.5f;
        GridParent.position = new Vector3(-targetPost, 0, targetPost);
    }

    public void DeleteAllGrids()
    {
        for (int i = 0; i < GridList.Count; i++)
        {
            if (GridList[i])
            {
                DestroyImmediate(GridList[i]);
            }
        }

        GridList = new List<GameObject>();

        // Also removes children the list does not track, iterating backward so the indices stay
        // valid during removal.
        for (int i = GridParent.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(GridParent.GetChild(i).gameObject);
        }
    }

    private void SpawnGridAt(int xCoor, int yCoor)
    {
        GameObject newObj = Instantiate(GridPrefab, Vector3.zero, Quaternion.identity);
        newObj.transform.SetParent(GridParent);
        newObj.name = "Grid ( " + xCoor + " , " + yCoor + " )";

        float xPost = xCoor * GridOffset;
        // Columns step toward -Z, so the grid extends in positive X and negative Z from the
        // parent's origin.
        float yPost = yCoor * -GridOffset;

        newObj.transform.localPosition = new Vector3(xPost, targetY, yPost);


        newObj.transform.localRotation = Quaternion.identity;
        // Only X and Z scale with GridSize; Y stays 1.
        Vector3 targetScale = Vector3.one * GridSize;
        targetScale.y = 1;
        newObj.transform.localScale = targetScale;
        GridList.Add(newObj);
    }
}
