/*
 * Scene-wide registry of MoveArea rectangles that answers which area contains a given position.
 * The instance getter finds an existing MAController or creates a GameObject holding one, so it
 * never returns null. Callers add areas through AddMoveArea, which ignores duplicates.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLEZA.Game.Move.Patterns;

namespace RENLEZA.Game
{
    public class MAController : MonoBehaviour
    {

        static MAController _instance;

        public static MAController instance
        {
            get
            {
                if (_instance == null)
				{
                    _instance = FindObjectOfType<MAController>();

                    if (_instance == null)
                    {
                        GameObject temp = new GameObject("MAController");
                        _instance = temp.AddComponent<MAController>();
                    }
                }

                return _instance;
            }

        }

        List<MoveArea> moveAreas = new List<MoveArea>();

        public void AddMoveArea(MoveArea area)
        {
            if (!moveAreas.Contains(area))
            {
                moveAreas.Add(area);
            }
        }

        public MoveArea FindMoveArea(Vector3 position)
        {
            MoveArea moveArea = null;

            for (int i = 0; i < moveAreas.Count; i++)
            {
                // Bounds are strict and checked on x and z only, so a point exactly on an edge
                // matches no area and gets null plus an error log. Where areas overlap, the
                // earliest added wins.
                if (moveAreas[i].minX < position.x && moveAreas[i].maxX > position.x &&

                    moveAreas[i].minZ < position.z && moveAreas[i].maxZ > position.z)
                {
                    moveArea = moveAreas[i];
                    break;
                }
            }

            if (moveArea == null)
            {
                Debug.LogError("MoveArea not found for " + position);
            }

            return moveArea;
        }
    }
}
