/*
 * Declares a callback that takes the cache dictionary by ref, so handlers may replace it.
 */
using CalvaFen.Models;
using System.Collections.Generic;

namespace CalvaFen.Controllers
{
    public delegate void WashYourRefDelegate(ref Dictionary<string, LMCacheModel[]> l);
}
