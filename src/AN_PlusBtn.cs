/*
 * Two int-backed enums number the annotation styles and size options from zero.
 */
using UnityEngine;


public enum AN_PlusBtnAnnotation : int {
	ANNOTATION_NONE =  0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}

public enum AN_PlusBtnSize: int {
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}
