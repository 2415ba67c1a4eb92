/*
 * Pairs a Uri with an IMitarelCachedFile, as a record whose equality compares both.
 */
using System;
using MITAREL.PersistentStorage.Abstractions;

namespace NORRATEC.Interfaces.Models;

public record UrlImageModel(
    Uri Uri,
    IMitarelCachedFile File);
