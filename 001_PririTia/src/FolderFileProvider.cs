/*
 * Serves a folder as an IFileProvider: each call is forwarded to one PhysicalFileProvider, built
 * lazily so the folder need not exist at construction.
 */
using System.IO;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;

namespace PririTia;

public class FolderFileProvider : IFileProvider
{
	private string rootPath;

	private PhysicalFileProvider provider;

	public FolderFileProvider(string rootPath)
	{
		this.rootPath = rootPath;
	}

	/// <summary>
	/// Runs on each call; CreateDirectory does nothing when the folder exists, and the provider is
	/// built once.
	/// </summary>
	private PhysicalFileProvider GetProvider()
	{
		if (!File.Exists(rootPath))
		{
			Directory.CreateDirectory(rootPath);
		}
		if (provider == null)
		{
			provider = new PhysicalFileProvider(rootPath);
		}
		return provider;
	}

	public IDirectoryContents GetDirectoryContents(string subpath)
	{
		return GetProvider().GetDirectoryContents(subpath);
	}

	public IFileInfo GetFileInfo(string subpath)
	{
		return GetProvider().GetFileInfo(subpath);
	}

	public IChangeToken Watch(string filter)
	{
		return GetProvider().Watch(filter);
	}
}
