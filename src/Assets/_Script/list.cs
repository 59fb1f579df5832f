/*
 * Declares an empty class named list in the Assets._Script namespace, with no members.
 */
using UnityEngine;

namespace Assets._Script
{
    class list
    {
    }
}
