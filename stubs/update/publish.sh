#!/bin/bash
# Stand-in for the update server: publishes the current ElleTra sources, built as version VERSION,
# into the folder SERVICE, laid out as the update check reads it: elletra/version.txt,
# elletra/files.txt and elletra/files/ (the program's own ElleTra.exe.config is left out).
# Usage: stubs/update/publish.sh SERVICE VERSION     e.g. stubs/update/publish.sh /tmp/service 1.0.1
set -e
root=$(cd "$(dirname "$0")/../.." && pwd)
service=$(mkdir -p "$1" && cd "$1" && pwd)
version=$2
build=$(mktemp -d)
dotnet build "$root/ElleTra/ElleTra.csproj" -p:Version="$version" -o "$build" > /dev/null
rm "$build/ElleTra.exe.config"
dest="$service/elletra"
rm -rf "$dest"
mkdir -p "$dest"
mv "$build" "$dest/files"
(cd "$dest/files" && find . -type f | sed 's|^\./||' > ../files.txt)
echo "$version" > "$dest/version.txt"
echo "Published ElleTra $version in $dest."
echo "Set UpdateServiceAddress to file://$service in ElleTra.exe.config and start ElleTra with $root/stubs/update on the PATH."
