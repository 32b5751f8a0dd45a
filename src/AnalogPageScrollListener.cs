/*
 * Callbacks for a scrolling page of T items: scroll start, autoscroll target, settled item,
 * removal, activation at a position, and index lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public interface AnalogPageScrollListener<T>
{
	void OnStartScrolling ();

	void OnStartAutoscrollingTo (T currentObject);

	void AfterScrollingTo (T current);

    void RemoveObjects(List<T> objectsToRemove);

    void Activate(T t, Vector3 vector3);

	void OnScrollingAbove (T temp);

	T GetObject (int index);
}
