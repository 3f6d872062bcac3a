/*
 * Keeps a UITable filled with `number` copies of `element`, named element00, element01 and so on,
 * and repositions the table after each change. If element already sits under this object, it
 * becomes entry 0 and is never destroyed; otherwise it is treated as a prefab and a copy is added
 * as entry 0. refresh grows or shrinks the list and rebuilds it from scratch when element changes;
 * mUpdate forces that rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UITable))]
[ExecuteInEditMode]
public class DynamicTable : MonoBehaviour
{
    [HideInInspector] public List<GameObject> elementsList = new List<GameObject>();
    const string NAME_PREFIX = "element";
    public GameObject element;
    public bool refreshOnAwake;

    UITable uiTable;

    public int number = 1;

    /// <summary>
    /// Decides whether the clearing loops start at index 0, which destroys every copy, or at 1,
    /// which keeps the element that was already in the scene.
    /// </summary>
    bool isPrefab;

    /// <summary>
    /// The element the list was last built from; a mismatch in refresh triggers a full rebuild.
    /// </summary>
    GameObject firstElement;

    void Awake()
    {
        if (refreshOnAwake)
        {
            refresh();
        }
    }

    public void refresh()
    {
        if (uiTable == null)
        {
            uiTable = gameObject.GetComponent<UITable>();
        }
        // A missing element or a number of 0 empties the list and destroys the spawned copies; an
        // element already in the scene stays, because the loop then starts at 1.
        if (element == null || number == 0)
        {
            if (elementsList.Count > 0)
            {
                int i;
                if (isPrefab == false)
                {
                    i = 1;
                }
                else
                {
                    i = 0;
                }
                for (int j = i; j < elementsList.Count; j++)
                {
                    DestroyImmediate(elementsList[j]);
                }
                elementsList = new List<GameObject>();

                if (uiTable != null)
                {
                    uiTable.Reposition();
                }
            }
            firstElement = null;
            return;
        }

        if (firstElement != element)
        {
            firstElement = element;

            int i;
            if (isPrefab == false)
            {
                i = 1;
            }
            else
            {
                i = 0;
            }

            for (int j = i; j < elementsList.Count; j++)
            {
                DestroyImmediate(elementsList[j]);
            }

            elementsList = new List<GameObject>();

            isPrefab = false;
            GameObject newElement;

            if (element.transform.parent != transform)
            {
                isPrefab = true;

                newElement = NGUITools.AddChild(gameObject, element);
                newElement.name = NAME_PREFIX + "00";
                elementsList.Add(newElement);
            }
            else
            {
                element.name = NAME_PREFIX + "00";
                elementsList.Add(element);
            }

            if (uiTable != null)
            {
                uiTable.Reposition();
            }
        }

        if (elementsList.Count < number)
        {
            GameObject newElement;

            // New copies continue the numbering from the current count, so growing from 2 to 4
            // adds element02 and element03.
            for (int i = elementsList.Count; i < number; i++)
            {
                newElement = NGUITools.AddChild(gameObject, element);
                newElement.name = NAME_PREFIX + i.ToString("00");
                elementsList.Add(newElement);
            }

            if (uiTable != null)
            {
                uiTable.Reposition();
            }
        }
        else if (elementsList.Count > number)
        {
            // Copies from index number upward are destroyed and then dropped from the list; number
            // 0 returns earlier and never reaches here.
            for (int i = number; i < elementsList.Count; i++)
             {
                DestroyImmediate(elementsList[i]);
            }

            elementsList.RemoveRange(number, elementsList.Count - number);

            if (uiTable != null)
            {
                uiTable.Reposition();
            }
        }
    }

    [ContextMenu("Update")]
    public void mUpdate()
    {
        if (elementsList.Count > 0)
        {
            int i;
            if (isPrefab == false)
            {
                i = 1;
            }
            else
            {
                i = 0;
            }
            for (int j = i; j < elementsList.Count; j++)
            {
                DestroyImmediate(elementsList[j]);
            }
            elementsList = new List<GameObject>();

            if (uiTable != null)
            {
                uiTable.Reposition();
            }
        }
        // Clearing firstElement makes refresh rebuild from entry 0.
        firstElement = null;
        refresh();
    }

    public List<T> getChildrenList<T>() where T : Component
    {
        if (uiTable == null)
        {
            uiTable = gameObject.GetComponent<UITable>();
        }
        List<T> returnList = new List<T>();

        List<Transform> tList = uiTable.GetChildList();
        foreach (Transform t in tList)
        {
            // A child without a T component adds a null entry, so indexes stay aligned with the
            // table's child list.
            returnList.Add(t.GetComponent<T>());
        }

        return returnList;
    }
}
