using UnityEngine;

public class MousePointerChange : MonoBehaviour
{
    public void CursorExit()
    {
        // null sets the system's default cursor
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }
}
