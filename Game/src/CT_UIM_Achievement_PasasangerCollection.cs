/*
 * Builds the passenger collection rows once from the game manager's achievement data, and shows or
 * hides their scroll view. SetActive(true) runs InitList before showing. Once isInitialized is
 * set, later calls return at once and add no more rows. Each row is instantiated from ChildPrefab
 * under ListParent and given this object and its passenger, so the row's button can call back into
 * OnClaimAchivement.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_Achievement_PasasangerCollection : MonoBehaviour
{
    public bool isInitialized;

    public GameObject ChildPrefab;
    public ScrollRect mScroll;
    public Transform ListParent;

    public List<CT_UIM_Child_Collection> ChildList;

    List<DH_PassangerData> PassangerList;

    public void SetActive(bool val)
    {
        if (val)
        {
            InitList();
        }
        mScroll.gameObject.SetActive(val);
    }

    public void InitList()
    {
        if (isInitialized)
        {
            return;
        }
        PassangerList = CT_GameManager.Instance.Achievement_Data.PassangerList;
        for (int a = 0; a < PassangerList.Count; a++)
        {
            CreateCOLLECTIONItem(a);
        }

        // On a vertical ScrollRect, a normalized position of 0 is the bottom end.
        mScroll.verticalNormalizedPosition = 0.0f;
        isInitialized = true;
    }

    void CreateCOLLECTIONItem(int index)
    {
        GameObject ach = Instantiate(ChildPrefab, transform.position, Quaternion.identity);
        ach.transform.SetParent(ListParent);
        ach.transform.localPosition = Vector3.zero;
        ach.transform.localScale = Vector3.one;
        ach.transform.localRotation = Quaternion.identity;
        // F1 formats the index with one decimal, so index 3 gives the name COLLECTION_3.0.
        ach.name = "COLLECTION_" + index.ToString("F1");

        CT_UIM_Child_Collection child = ach.GetComponent<CT_UIM_Child_Collection>();
        ChildList.Add(child);
        child.SetData(this, PassangerList[index]);
    }

    /// <summary>
    /// Receives the passenger ID from a row's details button and only logs it.
    /// </summary>
    public void OnClaimAchivement(int index)
    {
        Debug.Log("CT_UIM_Achievement_PasasangerCollection OnCollection " + index);
    }
}
