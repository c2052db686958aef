#!/usr/bin/env bash
# CloudPublish: bash cloudpublish.sh test | server [port] | example
set -euo pipefail
cd "$(dirname "$0")"

# MariaDB running, with the database, its user and the schema
db() {
    if ! mariadb-admin ping >/dev/null 2>&1; then
        service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
        for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
    fi
    mariadb -e "CREATE DATABASE IF NOT EXISTS cloudpublish CHARACTER SET utf8mb4;
        CREATE USER IF NOT EXISTS 'cloudpublish'@'127.0.0.1' IDENTIFIED BY 'cloudpublish';
        GRANT ALL ON cloudpublish.* TO 'cloudpublish'@'127.0.0.1';"
    mariadb cloudpublish < src/schema.sql
}

# FTP server for the client's downloads (the FtpHost, FtpUser and FtpPass settings), on 127.0.0.1:2121
ftp() {
    export CLOUDPUBLISH_FTP_ROOT=/tmp/cloudpublish-ftp
    mkdir -p "$CLOUDPUBLISH_FTP_ROOT"
    if ! (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null; then
        /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -u cloudpublish -P cloudpublish \
            -d "$CLOUDPUBLISH_FTP_ROOT" >/dev/null 2>&1 &
        sleep 1
    fi
}

build() {
    dotnet build host/CloudPublish.Host.csproj -nologo -v q
    dotnet build tests/CloudPublish.Tests/CloudPublish.Tests.csproj -nologo -v q
}

case "${1:-}" in
    test)
        db; ftp; build
        mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
            tests/CloudPublish.Tests/bin/Debug/net48/CloudPublish.Tests.dll -noshadow
        ;;
    server)
        db; ftp; build
        exec mono web/bin/CloudPublish.Host.exe "${2:-8080}"
        ;;
    example)
        # on the started server (the ServerUrl setting): the user demo and the waker waker (password
        # secret), an info and two sites, a task group of that info with a task per site; then the example
        url=$(sed -n 's/.*key="ServerUrl" value="\([^"]*\)".*/\1/p' web/Web.config)
        get() { curl -sfG "$url$1" "${@:2}"; }
        id() { python3 -c 'import json, sys; d = json.load(sys.stdin); print((d[-1] if isinstance(d, list) else d)["Id"])'; }
        pages=adminext/ServerPage
        get User/Register.aspx -d LoginName=demo -d Password=secret >/dev/null
        get Waker/ServerPage/LoginServer.aspx -d model=login -d username=waker -d password=secret | grep -q '^{' ||
            get $pages/AdminUserServer.aspx -d mode=add -d LoginName=waker -d Password=secret -d RealName=waker >/dev/null
        user=$(get User/ServerPage/LoginServer.aspx -d model=login -d username=demo -d password=secret | id)
        get $pages/InfoServer.aspx -d mode=add -d Title=hello -d Content=text -d UserId=$user >/dev/null
        info=$(get $pages/InfoServer.aspx -d mode=clientList -d UserId=$user | id)
        sites=""
        for name in news forum; do
            get $pages/SiteServer.aspx -d mode=add -d Name=$name -d Url=http://$name.example/ -d UserId=$user >/dev/null
            sites=$sites,$(get $pages/SiteServer.aspx -d mode=clientList -d Name=$name -d UserId=$user | id)
        done
        group=$(cat /proc/sys/kernel/random/uuid)
        get $pages/TaskGroupServer.aspx -d mode=add -d Id=$group -d InfoId=$info -d UserId=$user >/dev/null
        get $pages/TaskGroupServer.aspx -d mode=addtasks -d id=$group -d ids=${sites#,} -d userid=$user >/dev/null
        dotnet build example/ClientExample.csproj -nologo -v q >/dev/null
        mono example/bin/Debug/net48/ClientExample.exe demo secret waker secret
        ;;
    *)
        echo "usage: bash cloudpublish.sh test | server [port] | example" >&2; exit 2
        ;;
esac
