/*
 * Maps a symbol name to the path of its folder; the frame period plays no part in the result.
 */
using System.IO;
using System;
using Core.Tools.Extensions;
using Core.Tools.FileManagement;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Infrastructure.Server.Trendbars;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

public interface IChartSourceFileCachePathProvider
{
    string GetSymbolFolderPath(string symbolName);
}
