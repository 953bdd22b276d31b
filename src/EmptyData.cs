/*
 * Fieldless payload type that EmptyDataResponse uses as its data type.
 */
using UnityEngine;

public class EmptyData
{
}
