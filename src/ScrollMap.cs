/*
 * Drags this object vertically with the pointer. A press records the start object and pointer
 * positions, Update moves the object while the press lasts, and release stops it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ScrollMap : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Vector2 Canvas_Size;
    public Vector2 a;
    public GameObject bot;
    bool mouseDown = false;
    Vector3 startMousePos, startPos;
    float startMousePosY;
    float startPosY;

    public void OnPointerDown(PointerEventData eventData)
    {
        mouseDown = true;
        startPos = this.transform.position;
        startMousePos = Input.mousePosition;
        startPosY = this.transform.position.y;
        startMousePosY = Input.mousePosition.y;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mouseDown = false;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // New y = start y + pointer y change in screen pixels, with x and z kept: start 300 and
        // pointer 500 to 560 gives 360.
        if (mouseDown)
        {
            Vector3 target = Input.mousePosition;

            float differenseY = Input.mousePosition.y;
            float newY = differenseY - startMousePosY;
            float realY = startPosY + newY;

            this.transform.position = new Vector3(this.transform.position.x, realY, this.transform.position.z);

            Vector3 currentMousePos = Input.mousePosition;
            currentMousePos.z = 110;

        }
    }
}
