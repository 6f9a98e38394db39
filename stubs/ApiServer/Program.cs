// Stand-in for the publisher's web hosts: answers GET and POST of a path with the file of that
// path under a folder (gzip when accepted) and prints each request with its form fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ApiServerStub
{
	public class ApiServer : IDisposable
	{
		private readonly TcpListener listener;
		private readonly string folder;
		private readonly TextWriter log;

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port; } }

		private ApiServer( int port, string folder, TextWriter log )
		{
			this.folder = Path.TrimEndingDirectorySeparator( Path.GetFullPath( folder ) );
			this.log = log ?? TextWriter.Null;
			listener = new TcpListener( IPAddress.Loopback, port );
			listener.Start();
			Port = ( (IPEndPoint)listener.LocalEndpoint ).Port;
		}

		/// <summary>Listens on 127.0.0.1:port (0 picks a free port) and serves folder.</summary>
		public static ApiServer Start( int port, string folder, TextWriter log )
		{
			ApiServer server = new ApiServer( port, folder, log );
			Task.Run( server.acceptLoop );
			return server;
		}

		/// <summary>Stops listening: new connections are refused.</summary>
		public void Dispose()
		{
			listener.Stop();
		}

		private async Task acceptLoop()
		{
			while ( true ) {
				TcpClient client;
				try {
					client = await listener.AcceptTcpClientAsync();
				} catch ( Exception ) {
					return; // stopped
				}
				_ = Task.Run( () => serve( client ) );
			}
		}

		private async Task serve( TcpClient client )
		{
			using ( client )
			using ( CancellationTokenSource timeout = new CancellationTokenSource( TimeSpan.FromSeconds( 30 ) ) ) {
				try {
					NetworkStream stream = client.GetStream();
					// The head: everything up to the blank line.
					MemoryStream buffer = new MemoryStream();
					byte[] chunk = new byte[8192];
					int end;
					while ( ( end = headEnd( buffer ) ) < 0 ) {
						int read = await stream.ReadAsync( chunk, 0, chunk.Length, timeout.Token );
						if ( read == 0 || buffer.Length > 65536 )
							return;
						buffer.Write( chunk, 0, read );
					}
					byte[] all = buffer.ToArray();
					string[] lines = Encoding.ASCII.GetString( all, 0, end ).Split( "\r\n" );
					string[] requestLine = lines[0].Split( ' ' );
					if ( requestLine.Length < 2 )
						return;
					string method = requestLine[0], target = requestLine[1];
					Dictionary<string, string> headers = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
					for ( int i = 1; i < lines.Length; i++ ) {
						int colon = lines[i].IndexOf( ':' );
						if ( colon > 0 )
							headers[lines[i].Substring( 0, colon ).Trim()] = lines[i].Substring( colon + 1 ).Trim();
					}
					// The body, by its Content-Length.
					string value;
					int length = headers.TryGetValue( "Content-Length", out value ) ? int.Parse( value ) : 0;
					if ( length > 0 && headers.TryGetValue( "Expect", out value ) && value.Contains( "100-continue", StringComparison.OrdinalIgnoreCase ) ) {
						byte[] go = Encoding.ASCII.GetBytes( "HTTP/1.1 100 Continue\r\n\r\n" );
						await stream.WriteAsync( go, 0, go.Length, timeout.Token );
					}
					MemoryStream body = new MemoryStream();
					body.Write( all, end + 4, all.Length - end - 4 );
					while ( body.Length < length ) {
						int read = await stream.ReadAsync( chunk, 0, chunk.Length, timeout.Token );
						if ( read == 0 )
							return;
						body.Write( chunk, 0, read );
					}

					StringBuilder line = new StringBuilder( method + " " + target );
					if ( headers.TryGetValue( "Content-Type", out value ) && value.StartsWith( "application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase ) ) {
						foreach ( string field in Encoding.UTF8.GetString( body.ToArray(), 0, length ).Split( '&', StringSplitOptions.RemoveEmptyEntries ) ) {
							int eq = field.IndexOf( '=' );
							string text = eq < 0 ? WebUtility.UrlDecode( field ) : WebUtility.UrlDecode( field.Substring( 0, eq ) ) + "=" + WebUtility.UrlDecode( field.Substring( eq + 1 ) );
							line.Append( ' ' ).Append( text.Replace( "\r", "\\r" ).Replace( "\n", "\\n" ) );
						}
					}
					lock ( log ) {
						log.WriteLine( line.ToString() );
						log.Flush();
					}

					bool gzip = headers.TryGetValue( "Accept-Encoding", out value ) && value.Contains( "gzip", StringComparison.OrdinalIgnoreCase );
					await respond( stream, method, target, gzip, timeout.Token );
				} catch ( Exception ) {
					// A broken or timed-out connection: drop it.
				}
			}
		}

		private static int headEnd( MemoryStream buffer )
		{
			byte[] b = buffer.GetBuffer();
			for ( int i = 0; i + 3 < buffer.Length; i++ )
				if ( b[i] == '\r' && b[i + 1] == '\n' && b[i + 2] == '\r' && b[i + 3] == '\n' )
					return i;
			return -1;
		}

		private async Task respond( NetworkStream stream, string method, string target, bool gzip, CancellationToken token )
		{
			int query = target.IndexOf( '?' );
			string path = Uri.UnescapeDataString( query < 0 ? target : target.Substring( 0, query ) ).TrimStart( '/' );
			string file = Path.GetFullPath( Path.Combine( folder, path ) );
			byte[] content = null;
			string status = "404 Not Found";
			if ( method != "GET" && method != "POST" )
				status = "405 Method Not Allowed";
			else if ( file.StartsWith( folder + Path.DirectorySeparatorChar ) && File.Exists( file ) ) {
				content = await File.ReadAllBytesAsync( file, token );
				status = "200 OK";
			}
			string head = "HTTP/1.1 " + status + "\r\nConnection: close\r\n";
			if ( content == null ) {
				content = Encoding.ASCII.GetBytes( status );
			} else if ( gzip ) {
				MemoryStream packed = new MemoryStream();
				using ( GZipStream zip = new GZipStream( packed, CompressionLevel.Optimal, true ) )
					zip.Write( content, 0, content.Length );
				content = packed.ToArray();
				head += "Content-Encoding: gzip\r\n";
			}
			head += "Content-Type: application/octet-stream\r\nContent-Length: " + content.Length + "\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes( head );
			await stream.WriteAsync( headBytes, 0, headBytes.Length, token );
			await stream.WriteAsync( content, 0, content.Length, token );
			await stream.FlushAsync( token );
		}
	}

	public static class Program
	{
		/// <summary>Arguments: PORT FOLDER. Serves until killed.</summary>
		public static int Main( string[] args )
		{
			if ( args.Length != 2 ) {
				Console.Error.WriteLine( "usage: ApiServer PORT FOLDER" );
				return 2;
			}
			ApiServer server = ApiServer.Start( int.Parse( args[0] ), args[1], Console.Out );
			Console.Error.WriteLine( "ApiServer: " + server.Url + " serving " + Path.GetFullPath( args[1] ) );
			Thread.Sleep( Timeout.Infinite );
			return 0;
		}
	}
}
