using System.Collections.Generic;
using UnityEngine;

public class GridLayout {
	/// <summary>
	/// Arranges the objects on grid. Grid organized in [width][height] mode
	/// </summary>
	/// <param name="centerPosition">Center position.</param>
	/// <param name="objects">Objects to arrange</param>
	/// <param name="switchAxis">If set to <c>true</c> switch axis</param>
	/// <param name="spacing">Spacing</param>
	/// <param name="objectSize">Object size.</param>
	/// <param name="localSpace">If set to <c>true</c> local space.</param>
	/// <param name="flipX">If set to <c>true</c> flip x.</param>
	/// <param name="flipZ">If set to <c>true</c> flip z.</param>
	/// <param name="useZAxis">If set to <c>true</c> use z axis.</param>
	public static void ArragneOnGrid<T> (Vector3 centerPosition, List<List<T>> objects, bool switchAxis, Vector2 spacing, float objectSize, bool localSpace, bool flipX, bool flipZ, bool useZAxis) where T : MonoBehaviour {
		// Assumes at least one column and that every column has the same count as the first; an
		// empty outer list throws here.
		int width = objects.Count;
		int height = objects [0].Count;

		Vector2 objCountOffset = new Vector2(Mathf.Floor(width / 2f), Mathf.Floor(height / 2f));
		// Even counts get a half-cell shift so the grid stays centred. For width 4: offset 2,
		// shift 0.5, giving x of -1.5, -0.5, 0.5, 1.5.
		Vector2 inverseOffset = new Vector2(width % 2 == 0 ? 0.5f : 0, height % 2 == 0 ? 0.5f : 0);

		for (int i = 0; i < width; i++) {
			for (int j = 0; j < height; j++) {
				// Null cells keep their slot in the layout but nothing is moved.
				if (objects [i] [j] == null) {
					continue;
				}

				Vector3 position = Vector3.zero;
				float x = i - objCountOffset.x + inverseOffset.x;
				float z = j - objCountOffset.y + inverseOffset.y;

				x *= flipX ? -1 : 1;
				z *= flipZ ? -1 : 1;

				// Without switchAxis the column index drives z and the row index drives x, so the
				// grid is rotated a quarter turn.
				if (switchAxis) {
					position.x = x * (objectSize + spacing.x);
					position.z = -z * (objectSize + spacing.y);
				} else {
					position.z = x * (objectSize + spacing.x);
					position.x = -z * (objectSize + spacing.y);
				}

				// For 2D layouts the computed z becomes y, so the grid lies in the XY plane.
				if (!useZAxis) {
					position.y = position.z;
					position.z = 0;
				}

				if (localSpace) {
					objects [i] [j].transform.localPosition = position;
				} else {
					objects [i] [j].transform.position = position;
				}
			}
		}
	}

	/// <summary>
	/// Lays each inner list out on one line from gridCenter: slots spaced by sizeBetweenButtonSlots.y, lines by .x.
	/// </summary>
	public static void ArragneOnGrid<T> (Vector3 gridCenter, List<List<T>> buttonSlots, bool makeBottomToTop, Vector2 sizeBetweenButtonSlots, float additionalHeightOffset, bool anchorToStart, bool hasPivotInCenter, bool horizontalOrientation) where T : MonoBehaviour {
		float lineSign = makeBottomToTop ? 1 : -1;
		for (int line = 0; line < buttonSlots.Count; line++) {
			int count = buttonSlots [line].Count;
			for (int i = 0; i < count; i++) {
				if (buttonSlots [line] [i] == null) {
					continue;
				}
				float along = (anchorToStart ? i : i - (count - 1) / 2f) * sizeBetweenButtonSlots.y;
				float across = line * sizeBetweenButtonSlots.x * lineSign + additionalHeightOffset;
				Vector3 offset = horizontalOrientation ? new Vector3(along, across, 0) : new Vector3(across, along * lineSign, 0);
				buttonSlots [line] [i].transform.localPosition = gridCenter + offset;
			}
		}
	}

	public static Vector2 GetOffsetFromCenter (Vector2 id, Vector2 gridSize, Vector2 spacing, float pictureSize) {
		// Centre index sits between cells for even sizes. For a size of 4 the centre is 1.5, so
		// index 0 is 1.5 steps away.
		Vector2 indexCenter = gridSize / 2f - Vector2.one * .5f;
		Vector2 difference = id - indexCenter;
		Vector2 signOffset = new Vector2(Mathf.Sign(difference.x), Mathf.Sign(difference.y));

		difference.x = Mathf.Abs(difference.x);
		difference.y = Mathf.Abs(difference.y);

		// The x offset uses spacing.y and the y offset uses spacing.x, matching the swapped axes
		// in ArragneOnGrid.
		float offsetX = GetDistance(difference.x, spacing.y, pictureSize);
		float offsetY = GetDistance(difference.y, spacing.x, pictureSize);

		return Vector2.Scale(new Vector2(offsetX, offsetY), signOffset);
	}

	private static float GetDistance (float indexDistance, float spacing, float pictureSize) {
		return indexDistance * (spacing + pictureSize);
	}
}
