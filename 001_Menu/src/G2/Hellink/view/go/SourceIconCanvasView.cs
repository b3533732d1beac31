/*
 * Keeps one icon per source id in a horizontal row. DisplaySource creates an icon the first time
 * an id is shown and leaves only that icon selected, and icon clicks are forwarded as
 * SourceClicked with the icon's id. PathToPrefab must be set before the first DisplaySource,
 * because new icons are cloned from the prefab it loads.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace G2.Hellink.view.go
{
    public class SourceIconCanvasView : View
    {
        public Signal<int> SourceClicked = new Signal<int>();

        Dictionary<uint, SourceIconPrefabBehaviour> sources = new Dictionary<uint, SourceIconPrefabBehaviour>();
        
        GameObject sourceIconPrefab;

        public string PathToPrefab
        {
            set
            {
                sourceIconPrefab = Resources.Load<GameObject>(value);
            }
        }


        protected override void Start()
        {
            // A layout group already on the object is kept as configured.
            if (GetComponent<HorizontalLayoutGroup>() == null)
            {
                HorizontalLayoutGroup layout = gameObject.AddComponent<HorizontalLayoutGroup>();
                layout.childAlignment = TextAnchor.MiddleCenter;
                layout.spacing = 10;

                layout.childForceExpandHeight = false;
                layout.childForceExpandWidth = false;


            } 
        }

        void addNewSourceIcon(uint id)
        {
            GameObject clone = Instantiate(sourceIconPrefab);
            clone.name = "SourceIcon" + id;
            // Passing false keeps the prefab's local layout values instead of its world position
            // under the new parent.
            clone.transform.SetParent(gameObject.transform, false);
            SourceIconPrefabBehaviour pref = clone.GetComponent<SourceIconPrefabBehaviour>();
            pref.Id = (int) id;
            sources.Add(id, pref);
            
            pref.Click.AddListener( sourceIconClicked );
            pref.IsSelected = true;
            
        }

        public void DisplaySource(uint id)
        {
            
            foreach(var pair in sources)
            {
                // Every other icon is deselected before the requested one is selected or created,
                // so only the requested icon stays selected.
                if ( pair.Value.Id != id) pair.Value.IsSelected = false;
            }

            if (!sources.ContainsKey(id))
            {
                addNewSourceIcon(id);
                return;
            }
            
            sources[id].IsSelected = true;
        }

        public void sourceIconClicked( int id )
        {
			SourceClicked.Dispatch(id) ;
        }
    }
}
